using UnityEngine;

/// <summary>
/// An enemy's weapon: the player it touches takes hitDamage.
/// </summary>
public class Weapon : MonoBehaviour
{
	public float hitDamage;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
			other.GetComponent<HealthController>().getHitWithDamage(hitDamage);
	}
}
