// The example: does the part that Unity and its scenes play for these scripts. It builds the scenes
// "menu" and "office environment", runs their frames, and sends each input line to the game as a tap.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Each name maps to its builder, which Engine calls when that level loads; a name not
	/// registered here cannot be loaded, so this must run before the first LoadLevel.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("office environment", Office);
	}

	/// <summary>
	/// Makes a named object, parents it under parent (null keeps it at the root), adds one T and
	/// returns that component.
	/// </summary>
	public static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Names run from 1, so Icons("item", 3) gives item1Lock, item2Lock and item3Lock, and index i
	/// stands for number i + 1 as the store and level views read them.
	/// </summary>
	static GameObject[] Icons(string name, int count)
	{
		var icons = new GameObject[count];
		for (int i = 0; i < count; i++)
			icons[i] = new GameObject(name + (i + 1) + "Lock");
		return icons;
	}

	// A panel shown at position 0 and hidden, where it starts, at position 1.
	static AnimateTweenUsingPositionArray Panel(string name, float y)
	{
		var panel = Make<AnimateTweenUsingPositionArray>(name);
		panel.positions = new[] { Vector3.zero, new Vector3(0, y, 0) };
		panel.transform.position = panel.positions[1];
		return panel;
	}

	static void Menu()
	{
		Make<UpsightAdmanager>("UpsightManager").tag = "UpsightManager";
		var menu = Make<MainMenu>("MainMenu");
		menu.fadeOverlay = Make<CameraFade>("fadeOverlay");
		menu.door = new GameObject("door");
		var player = Make<Controller3DExample1>("player");
		// togglePosition moves the player first to "inside" at z 5, then back to "outside".
		player.positions = new[] { new GameObject("outside").transform, new GameObject("inside").transform };
		player.positions[1].position = new Vector3(0, 0, 5);
		Make<EnterExitDoor>("EnterExitDoor", player.transform);
		menu.player = player.gameObject;
		menu.playerAnim = Make<Animator>("playerAnim", player.transform);
		var store = Make<NewStoreScript>("StorePrefab");
		store.lockIcons = Icons("item", 3);
		store.inAppPanel = new GameObject("inAppPanel");
		// The in-app panel starts hidden until ShowInAppPanel(true).
		store.inAppPanel.SetActive(false);
		menu.StorePrefab = store.gameObject;
		menu.StoreScreen = new GameObject("StoreScreen");
		Make<tk2dUIScrollableArea>("scrollableArea", menu.StoreScreen.transform);
		menu.StoreButton = new GameObject("StoreButton");
		menu.PlayButton = new GameObject("PlayButton");
		menu.energyFillButton = new GameObject("energyFillButton");
		// Each panel starts at its own hidden height, from y 10 to y 60, and all share position 0
		// at the origin.
		menu.BackButton = Panel("BackButton", 10);
		menu.Energy = Panel("Energy", 20);
		menu.LevelsMain = Panel("LevelsMain", 30);
		menu.RateUs = Panel("RateUs", 40);
		menu.LevelUp = Panel("LevelUp", 50);
		menu.IAPScreen = Panel("IAPScreen", 60);
		menu.connectingScreenTxt = Make<TextMesh>("connectingScreenTxt");
		menu.coinCurrency = Make<TextMesh>("coinCurrency");
		menu.cashCurrency = Make<TextMesh>("cashCurrency");
		menu.energyFillText = Make<TextMesh>("energyFillText");
		menu.levelNumber = Make<TextMesh>("levelNumber");
		menu.levelUpScreenVal = Make<TextMesh>("levelUpScreenVal");
		menu.levelUpScreenReward = Make<TextMesh>("levelUpScreenReward");
		menu.energyTime = Make<TextMesh>("energyTime");
		menu.levelBar = new GameObject("levelBar").transform;
		menu.levels = Make<LevelButtonsInitializer>("levels");
		menu.levels.lockIcons = Icons("level", 2);
		menu.energyRefillSound = Make<AudioSource>("energyRefillSound");
		menu.energyConsumedSound = Make<AudioSource>("energyConsumedSound");
		menu.levelUpSound = Make<AudioSource>("levelUpSound");
		menu.mEnergyBar = Make<EnergyBar>("mEnergyBar");
		menu.mEnergyBar.bar = new GameObject("bar").transform;
	}

	static void Office()
	{
		Make<UpsightAdmanager>("UpsightManager").tag = "UpsightManager";
		Make<CameraEffects>("cameraholder").tag = "cameraholder";

		// The enemy is built whole, then AddAsset takes it out of the scene as "Prefabs/Enemy";
		// the spawner's prefab list points at this same object.
		var enemy = new GameObject("Enemy") { tag = Constants.TANK3D_TAG_ENEMY };
		enemy.AddComponent<AIController>().Anim = enemy.AddComponent<Animator>();
		enemy.AddComponent<HealthController>().characterType = HealthController.ObjectType.ENEMY;
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<AttackAnimationEventReciever>().weapon = Make<Weapon>("weapon", enemy.transform);
		Engine.AddAsset("Prefabs/Enemy", enemy);

		var player = new GameObject("Player") { tag = Constants.TANK3D_TAG_PLAYER };
		// A disabled agent is skipped by the frame loop, so the player is never moved by it.
		player.AddComponent<NavMeshAgent>().enabled = false;
		player.AddComponent<Collider>();
		player.AddComponent<HealthController>().characterType = HealthController.ObjectType.PLAYER;
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Controller3DExample>();

		var hud = Make<HudScript>("HUD");
		hud.missionText = Make<TextMesh>("missionText");
		hud.healthBar = new GameObject("healthBar").transform;
		var spawner = Make<EnemySpawnManager>("EnemySpawnManager");
		spawner.enemyPrefabs = new[] { enemy };
		spawner.HUDscript = hud;

		Level(1, "Clear the office of its two guards", new Vector3(6, 0, 8), new Vector3(-6, 0, 10));
		Level(2, "Two guards wait in the hall", new Vector3(3, 0, 3), new Vector3(-8, 0, 12));
	}

	// LevelDetails/Lvl<n>: two enemies, the second one angry, and the player at the origin.
	static void Level(int n, string description, Vector3 first, Vector3 second)
	{
		var def = new GameObject("Lvl" + n).AddComponent<LevelSpawnDef>();
		def.levelDescription = description;
		// Damage grows with n: level 1 gives 10 and 15, level 2 gives 20 and 30; health is 50 and
		// 80, and drops are coins then cash, 5 each.
		def.positions = new[] { Spawn(def, first, 10 * n, 50, Bonus.BonusType.COINS, LevelPositionData.PositionType.STANDING),
			Spawn(def, second, 15 * n, 80, Bonus.BonusType.CASH, LevelPositionData.PositionType.STANDINGANGRY) };
		def.playerPosition = new GameObject("playerPosition").transform;
		def.playerPosition.parent = def.transform;
		Engine.AddAsset("LevelDetails/Lvl" + n, def.gameObject);
	}

	static LevelPositionData Spawn(LevelSpawnDef def, Vector3 at, float damage, float health, Bonus.BonusType drop, LevelPositionData.PositionType type)
	{
		var data = Make<LevelPositionData>("position", def.transform);
		data.transform.position = at;
		data.damage = damage;
		data.health = health;
		data.dropType = drop;
		data.dropValue = 5;
		data.type = type;
		return data;
	}
}

public static class Program
{
	public static void Main()
	{
		// Set before any PlayerPrefs call, since the file is read only on first use.
		Engine.PrefsFile = "playerprefs.txt";
		Scenes.Register();
		// Only queues the scene; it is built at the start of the next frame, here the first of
		// Run.
		Application.LoadLevel("menu");
		// At 1/60 s a frame, one second is 60 frames.
		Engine.Run(1);
		string line;
		// Stops at the end of input or once Application.Quit has set quit.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// OBJECT MESSAGE [NUMBER]: the tap on that object's button.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A line needs an object and a message; shorter ones are skipped without output.
			if (words.Length < 2)
				continue;
			GameObject target = GameObject.Find(words[0]);
			if (target == null)
				Console.WriteLine("No object " + words[0]);
			else if (words.Length > 2)
				target.SendMessage(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
			else
				target.SendMessage(words[1]);
			// Three seconds, 180 frames, lets half-second panel tweens and scene loads finish
			// before the state is printed.
			Engine.Run(3);
			Console.WriteLine("Scene: " + Application.loadedLevelName);
			// Then every text mesh found is listed by object name and text.
			foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
				Console.WriteLine(text.gameObject.name + ": " + text.text);
		}
	}
}
