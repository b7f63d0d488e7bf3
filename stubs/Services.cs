// Stand-ins for the outside services the menu and level call: Upsight placements, analytics and
// in-app billing. None does network work; each logs what it was asked. Billing answers unpaid.
using System;
using UnityEngine;

// Upsight: the scene puts it on an object tagged "UpsightManager".
public class UpsightAdmanager : MonoBehaviour
{
	public void SendContentRequest(string placement)
	{
		Debug.Log("Upsight content request: " + placement);
	}
}

// Analytics.
public class GAManager
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Design event: " + eventName);
	}
}

// Billing: only a test's own call can raise a purchase.
public static class InAppHandler
{
	public static Action<bool> AdStatusRecieved;
	public static Action<int> CashPurchased;

	public static void initialize()
	{
		Debug.Log("InAppHandler initialised: ads not removed");
		if (AdStatusRecieved != null)
			AdStatusRecieved(false);
	}
}
