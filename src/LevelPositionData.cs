using UnityEngine;

/// <summary>
/// One enemy of a level; its transform is the spawn point.
/// </summary>
public class LevelPositionData : MonoBehaviour
{
	public enum PositionType
	{
		STANDING,
		STANDINGANGRY
	}

	public int prefabID;
	public float damage;
	public float health;
	public Bonus.BonusType dropType;
	public int dropValue;
	public PositionType type;
}
