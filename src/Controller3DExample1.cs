using UnityEngine;

/// <summary>
/// The menu's player, which moves between its two positions in turn.
/// </summary>
public class Controller3DExample1 : MonoBehaviour
{
	public Transform[] positions;
	int current;

	public void togglePosition()
	{
		current = (current + 1) % positions.Length;
		transform.position = positions[current].position;
	}
}
