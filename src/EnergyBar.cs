using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public Transform bar;

	public void updateBar(float energy)
	{
		// Full energy is 10, so 4 gives an x scale of 0.4.
		bar.localScale = new Vector3(energy / EnergyManager.MAX_ENERGY, 1, 1);
	}
}
