/*
 * Sets up a mission when its scene starts. It loads the LevelSpawnDef asset for
 * Constants.Selected_Level, spawns and configures one enemy for each position entry, then places
 * the player at the level's spawn point. It also triggers a MoPub request and logs a mission-start
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnManager : MonoBehaviour 
{
   public GameObject[] enemyPrefabs;
   public HudScript HUDscript;
   
   LevelSpawnDef def;
   
   IEnumerator Start()
   {
		
		AdManager.RequestMopub();
		
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission"+Constants.Selected_Level + ":Start");

	   // The path comes from the level number; for example, level 3 loads "LevelDetails/Lvl3". If
	   // the asset is missing, def is null and the next line throws.
	   def = (LevelSpawnDef)Resources.Load("LevelDetails/Lvl"+Constants.Selected_Level, typeof(LevelSpawnDef));

		HUDscript.setMissionDetailText(def.levelDescription.ToString());
	   for(int i = 0; i < def.positions.Length; i++)
	   {

		   // prefabID is an index into enemyPrefabs, so it must be below that array's length.
		   GameObject enemy = (GameObject) Instantiate(enemyPrefabs[def.positions[i].prefabID]);
		   enemy.transform.position = def.positions[i].transform.position;
		   enemy.transform.rotation = def.positions[i].transform.rotation;
		   enemy.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = def.positions[i].damage;
		  
		   HealthController healthCon = enemy.GetComponent<HealthController>();
		   healthCon.health	= def.positions[i].health;
		   healthCon.dropType  = def.positions[i].dropType;
		   healthCon.dropValue = def.positions[i].dropValue;

		   // Only STANDINGANGRY entries set the Animator's IsAngry flag; other types keep the
		   // prefab's default.
		   if (def.positions[i].type==LevelPositionData.PositionType.STANDINGANGRY)
			   enemy.GetComponent<Animator>().SetBool("IsAngry",true);
		   
	   }
	   
	   GameObject player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
	   player.transform.position = def.playerPosition.position;
	   player.transform.rotation = def.playerPosition.rotation;
	   
	   // The player is moved first, and its NavMeshAgent is enabled only after a fixed update has
	   // passed, so the agent starts from the new spawn position.
	   yield return new WaitForFixedUpdate();
	   
	   player.GetComponent<NavMeshAgent>().enabled = true;
   }
}
