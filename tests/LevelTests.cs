/*
 * Drives the level scene: StartLevel sets the level number, loads the scene, runs one frame and
 * only then looks up the player by tag and the enemies, in scene order. The tests then move the
 * player, advance engine time, send trigger messages by name as physics would, and read the
 * enemies' AI flags, navigation targets, animator parameters and health. Each test starts from the
 * engine reset in the base constructor, so the play count and statics are fresh.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The level: spawning, the enemy and health, on the example's "office environment" scene.
public class LevelTests : EngineTest
{
	/// <summary>
	/// Both fields are filled by StartLevel and hold the state of the last level started.
	/// </summary>
	GameObject player;
	AIController[] enemies;

	void StartLevel(int level)
	{
		Constants.Selected_Level = level;
		Application.LoadLevel("office environment");
		Engine.Frame();
		player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		enemies = Object.FindObjectsOfType<AIController>();
	}

	[Fact]
	public void LevelSpawnsItsEnemiesAndPlacesThePlayer()
	{
		// Log wraps the whole start so the mission's Start line is captured; loading a level also
		// counts one play.
		string log = Log(() => StartLevel(2));
		Assert.Equal(1, PreferenceManager.NumberOfTimesGameIsPlayed);
		Assert.Contains("Mission2:Start", log);
		Assert.Equal("Two guards wait in the hall", GameObject.Find("missionText").GetComponent<TextMesh>().text);
		Assert.Equal(2, enemies.Length);
		Assert.Equal(3, enemies[0].transform.position.x);
		Assert.Equal(20, enemies[0].GetComponent<AttackAnimationEventReciever>().weapon.hitDamage);
		Assert.Equal(30, enemies[1].GetComponent<AttackAnimationEventReciever>().weapon.hitDamage);
		Assert.Equal(80, enemies[1].GetComponent<HealthController>().health);
		Assert.Equal(Bonus.BonusType.CASH, enemies[1].GetComponent<HealthController>().dropType);
		Assert.False(enemies[0].GetComponent<Animator>().GetBool("IsAngry"));
		Assert.True(enemies[1].GetComponent<Animator>().GetBool("IsAngry"));
		Assert.Equal(0, Vector3.Distance(player.transform.position, Vector3.zero));
		Assert.True(player.GetComponent<NavMeshAgent>().enabled);
	}

	[Fact]
	public void EnemyChasesAndAttacksInRangeAndHeadsHomeOutOfIt()
	{
		StartLevel(1);
		Engine.Frame();
		AIController near = enemies[0], far = enemies[1];
		// The near enemy's home is (6,0,8), so a player at z 5 stands on its -z side: after half a
		// second it is within 2 units and its forward has a negative z, meaning it faces the
		// player.
		player.transform.position = new Vector3(6, 0, 5);
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(near.transform.position, player.transform.position) < 2);
		Assert.True((near.transform.rotation * Vector3.forward).z < 0);
		Assert.True(near.isAttacking);
		// The far enemy is out of range and keeps its own home point.
		Assert.Equal(0, Vector3.Distance(far.GetComponent<NavMeshAgent>().destination, new Vector3(-6, 0, 10)));
		// Seven more seconds in range are long enough for the random attack trigger to fire.
		Engine.Run(7);
		Assert.True(near.Anim.GetBool("TriggerAttack"));
		player.transform.position = new Vector3(100, 0, 100);
		// One frame with the player out of range is enough to end the attack and send the enemy
		// back home.
		Engine.Frame();
		Assert.False(near.isAttacking);
		Assert.Equal(0, Vector3.Distance(near.GetComponent<NavMeshAgent>().destination, new Vector3(6, 0, 8)));
	}

	[Fact]
	public void TriggersAndAnimationEventsSteerTheEnemy()
	{
		StartLevel(1);
		Engine.Frame();
		AIController enemy = enemies[0];
		player.transform.position = new Vector3(50, 0, 0);
		// The Collider argument matches what a trigger callback receives: entering makes the enemy
		// chase to x 50, leaving returns it to its home x of 6.
		enemy.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.Equal(50, enemy.GetComponent<NavMeshAgent>().destination.x);
		enemy.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
		Assert.Equal(6, enemy.GetComponent<NavMeshAgent>().destination.x);
		enemy.OnAttackStart();
		Assert.True(enemy.Anim.GetBool("Attacking"));
		enemy.OnAttackEnd();
		Assert.False(enemy.Anim.GetBool("Attacking"));
		// With random attacks stopped, seven seconds in range still attack but never set
		// TriggerAttack, unlike the chase test.
		enemy.stopRandomAttack();
		player.transform.position = enemy.transform.position + new Vector3(1, 0, 0);
		Engine.Run(7);
		Assert.True(enemy.isAttacking);
		Assert.False(enemy.Anim.GetBool("TriggerAttack"));
	}

	[Fact]
	public void WeaponHurtsThePlayerUntilDeathAndLaterHitsAreIgnored()
	{
		StartLevel(1);
		Engine.Frame();
		var health = player.GetComponent<HealthController>();
		Transform bar = Object.FindObjectOfType<HudScript>().healthBar;
		enemies[0].GetComponent<AttackAnimationEventReciever>().weapon.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		// A weapon hit takes 10: 100 to 90, and the bar's x scale follows as 90 / 100 = 0.9.
		Assert.Equal(90, health.health);
		Assert.Equal(0.9f, bar.localScale.x, 3);
		Assert.True(player.GetComponent<Animator>().GetBool("GotHit"));
		// Damage beyond the remaining health clamps at 0 rather than going negative, and the
		// player switches to death state 2.
		health.getHitWithDamage(200);
		Assert.Equal(0, health.health);
		Assert.True(player.GetComponent<Controller3DExample>().isDead);
		Assert.Equal(2, player.GetComponent<Animator>().GetInteger("State"));
		int sounds = player.GetComponent<AudioSource>().playCount;
		// A hit after death changes neither health nor the hit sound count.
		health.getHitWithDamage(10);
		Assert.Equal(0, health.health);
		Assert.Equal(sounds, player.GetComponent<AudioSource>().playCount);
	}

	[Fact]
	public void EnemyHitPausesItsAiAndItsDeathGoesToOnDeath()
	{
		StartLevel(1);
		Engine.Frame();
		AIController enemy = enemies[0];
		var health = enemy.GetComponent<HealthController>();
		// Enemy health goes 50 to 40; the hit pauses its AI, which resumes within 1.2 seconds.
		health.getHitWithDamage(10);
		Assert.Equal(40, health.health);
		Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
		Assert.True(enemy.Anim.GetBool("GotHit"));
		Assert.True(enemy.hudOverride);
		Engine.Run(1.2f);
		Assert.False(enemy.hudOverride);
		GameObject dead = null;
		// Replacing onDeath captures the object that died instead of the default handling.
		health.onDeath = g => dead = g;
		health.getHitWithDamage(100);
		Assert.Same(enemy.gameObject, dead);
	}
}
