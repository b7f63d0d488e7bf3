using UnityEngine;

/// <summary>
/// A level's definition, loaded from Resources "LevelDetails/Lvl&lt;N&gt;".
/// </summary>
public class LevelSpawnDef : MonoBehaviour
{
	public string levelDescription;
	public LevelPositionData[] positions;
	public Transform playerPosition;
}
