// The engine's part that Unity's editor and scene files would play: builds in code what each scene
// holds (objects, components, the values an inspector would set, prefabs and blank placeholder
// sprites), and the game's persistent object before the first scene.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The index order matters: Application.loadedLevel and LoadLevel(int) go by position in this
	/// array, so "Menu" is 0 and "Level 1" is 5.
	/// </summary>
	public static readonly string[] names = { "Menu", "SettingsPage", "Upgrade", "LevelSelection", "Store", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6" };
	static readonly Vector3[] spawns = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(30, 0, 0), new Vector3(60, 0, 0), new Vector3(100, 0, 0), new Vector3(150, 0, 0) };

	/// <summary>A new run of the game: the persistent object, then the Menu scene.</summary>
	public static void NewGame()
	{
		// Statics go back to their initial values first, which also empties Engine.all, the
		// resources and the stored PlayerPrefs, so a second NewGame keeps nothing of the old run.
		Engine.Reset();
		Engine.scenes = names;
		Engine.build = Build;
		GameObject game = Obj("Game");
		GameConfigs2018 configs = game.AddComponent<GameConfigs2018>();
		configs.videoRewardCoinsToAdd = 100;
		configs.inappIds_All = new[] { "com.example.derby.removeads", "com.example.derby.unlocklevels", "com.example.derby.unlockcars", "com.example.derby.unlockall", "com.example.derby.freeresumes" };
		configs.cloudDataUrl = "CloudData/exitdata.txt";
		game.AddComponent<CallBAcksVideoInapps>();
		game.AddComponent<Zenritro_UnityAdsManager>();
		game.AddComponent<Zenritro_IABManager>();
		game.AddComponent<DontDestroyOnLoad>();
		// The popup hangs under Game, so Load, which keeps or destroys whole hierarchies by their
		// root, treats it as it treats Game.
		configs.exitNewUI = ExitPopup(game.transform);
		Label("VideoReward", "Coins for the video!", game.transform).gameObject.AddComponent<WatchVideoPop>();
		// The damage label is built in the scene and then taken out as an asset. It gets no Awake
		// or Update and is reachable only as Resources.Load("damage"), a prefab to instantiate.
		GameObject damage = Label("damage", "").gameObject;
		damage.AddComponent<Damage>();
		Engine.resources["damage"] = Engine.Asset(damage);
		// Game's scripts wake before Menu is built, so static instances such as
		// GameConfigs2018.mee are already set when the Menu scripts wake. Start for all of them
		// waits for the first Frame.
		Engine.AwakeAll();
		Engine.Load("Menu");
	}

	/// <summary>
	/// Any name but the five pages builds the arena, so all six levels share one layout.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "Menu")
		{
			Menu menu = Script<Menu>();
			menu.title = Label("Title", "Car Derby").gameObject;
			menu.t1 = Obj("T1");
			menu.t2 = Obj("T2");
			menu.title.SetActive(false);
			menu.t1.SetActive(false);
			menu.t2.SetActive(false);
			menu.namepanel = Obj("NamePanel");
			menu.nametext = Label("Name", "", menu.namepanel.transform);
			menu.totalcoinsdisplay = Label("Coins", "");
			Obj("QuickTools").AddComponent<Zenritro_QuickTools>();
		}
		else if (scene == "SettingsPage")
		{
			SettingsPage settings = Script<SettingsPage>();
			settings.coinstext = Label("CoinsLabel", "");
			settings.soundtext = Label("Sound", "");
			settings.totalcoinsdisplay = Label("Coins", "");
		}
		else if (scene == "Upgrade")
		{
			Obj("Garage").AddComponent<CarSelection>();
		}
		else if (scene == "LevelSelection")
		{
			LevelSelection levels = Script<LevelSelection>();
			levels.limg = Obj("ArenaPicture").AddComponent<Image>();
			// The pictures named Arena 1 to Arena 6 sit at indexes 0 to 5.
			levels.levelimages = Enumerable.Range(1, 6).Select(i => new Sprite { name = "Arena " + i }).ToArray();
			levels.leveltext = Label("Arena", "");
			levels.lockedtext = Label("Locked", "");
			levels.totalcoinstext = Label("Coins", "");
			levels.lockimg = Obj("Lock");
			levels.lockimg.AddComponent<Image>().sprite = new Sprite { name = "lock" };
			levels.unlockalllevelsbtn = Button("UnlockAll").gameObject;
			levels.ratetext = Label("Price", "").gameObject;
		}
		else if (scene == "Store")
		{
			Store store = Script<Store>();
			store.coinstext = Label("Coins", "");
			store.Storeicons = Enumerable.Range(0, 4).Select(i => Button("Item" + i)).ToArray();
			// Each price label is a child of the button at the same index, so priceTexts[i] labels
			// Storeicons[i].
			store.priceTexts = store.Storeicons.Select((b, i) => Label("Price" + i, "", b.transform)).ToArray();
		}
		else
		{
			Arena();
		}
	}

	static void Arena()
	{
		GameManager gm = Script<GameManager>();
		gm.completesound = new AudioClip { name = "complete" };
		gm.failsound = new AudioClip { name = "fail" };
		gm.totalcars = 6;
		gm.AIparent = Obj("AI");
		gm.aipoints = spawns.Select((p, i) => Spawn("Spawn" + (i + 1), p)).ToArray();
		gm.playerpos = Spawn("PlayerSpawn", new Vector3(0, 0, -40));
		// Both car sets are 15 prefabs outside the scene. None of them is live until a script
		// instantiates one.
		gm.aicars = Cars("AICar", false);
		gm.players = Cars("PlayerCar", true);
		Transform ui = Obj("Canvas").transform;
		gm.canvas1 = Obj("Controls", ui);
		gm.pausebutton = Button("Pause", ui).gameObject;
		gm.totalcarstext = Label("Cars", "", ui);
		gm.playersstandingtext = Label("Standing", "", ui);
		gm.destroyedobjecttext = Label("Destroyed", "", ui);
		gm.countingtext = Label("Counting", "3", ui);
		gm.timerobj = Label("Timer", "180", ui).gameObject;
		gm.totalcoinstext = Obj("TotalCoins", ui);
		Label("Coins", "", gm.totalcoinstext.transform);
		gm.healthbar = Obj("HealthBar", ui);
		Obj("Health", gm.healthbar.transform).AddComponent<Image>();
		gm.Helpdisplay = Label("Help", "Smash the other cars before the time runs out!", ui).gameObject;
		gm.Helpdisplay.SetActive(false);
		gm.pausepage = Label("PausePage", "Paused", ui).gameObject;
		gm.pausepage.SetActive(false);
		gm.restart = Obj("Restart", ui);
		Transform end = gm.restart.transform;
		gm.winimg = Obj("Result", end).AddComponent<Image>();
		gm.won = new Sprite { name = "won" };
		gm.lose = new Sprite { name = "lose" };
		gm.rewardtext = Label("Reward", "", end).gameObject;
		gm.totrewardtext = Label("TotalReward", "", end);
		gm.rankingsholder = Obj("Rankings", end);
		// Seven rows, Row1 to Row7, each holding a Place label, go under the rankings holder.
		for (int i = 1; i <= 7; i++) Label("Place" + i, "", Obj("Row" + i, gm.rankingsholder.transform).transform);
		gm.unlockallbtn = Button("UnlockAllCars", end).gameObject;
	}

	static GameObject Spawn(string name, Vector3 position)
	{
		GameObject point = Obj(name);
		point.transform.position = position;
		return point;
	}

	/// <summary>
	/// Each car is built live and then made an asset together with its children, so its controller
	/// and collider get no Awake or Update until a copy is instantiated. Player cars also get
	/// Testing and an "All Audio Sources" child; AI cars get the AI controller and
	/// TargetController.
	/// </summary>
	static GameObject[] Cars(string name, bool player)
	{
		GameObject[] cars = new GameObject[15];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject car = Obj(name + (i + 1));
			car.AddComponent<RCC_CarControllerV3>();
			car.AddComponent<Collider>();
			if (player)
			{
				// The MainPlayer tag is how the car controller's OnCollisionEnter tells the
				// player's car from AI cars.
				car.tag = "MainPlayer";
				car.AddComponent<Testing>();
				Obj("All Audio Sources", car.transform);
			}
			else
			{
				car.AddComponent<RCC_AICarController>();
				car.AddComponent<TargetController>();
			}
			cars[i] = Engine.Asset(car);
		}
		return cars;
	}

	static ExitNewUI ExitPopup(Transform parent)
	{
		ExitNewUI exit = Obj("ExitPopup", parent).AddComponent<ExitNewUI>();
		exit.portrateImg = Panel(exit, "P", out exit.img1, out exit.img2);
		exit.portrateImg.gameObject.SetActive(false);
		exit.landscape = Panel(exit, "L", out exit.img3, out exit.img4);
		return exit;
	}

	/// <summary>
	/// Field names are built from the side letter: side "L" fills headLineL, btnYL, btnNL and
	/// mgCloseL through Set, which also reaches non-public fields. Any side but "P" is named
	/// Landscape, and the Image on the panel object itself is returned.
	/// </summary>
	static Image Panel(ExitNewUI exit, string side, out Image img1, out Image img2)
	{
		Transform panel = Obj(side == "P" ? "Portrait" : "Landscape", exit.transform).transform;
		Set(exit, "headLine" + side, Label("Headline", "", panel));
		Set(exit, "btnY" + side, Button("Yes", panel));
		Set(exit, "btnN" + side, Button("No", panel));
		Set(exit, "mgClose" + side, Button("Close", panel));
		img1 = Obj("Image1", panel).AddComponent<Image>();
		img2 = Obj("Image2", panel).AddComponent<Image>();
		return panel.gameObject.AddComponent<Image>();
	}

	/// <summary>The scene's script with its AudioSource and button sound, as each page has them.</summary>
	static T Script<T>() where T : MonoBehaviour, new()
	{
		GameObject go = Obj(typeof(T).Name);
		go.AddComponent<AudioSource>();
		T script = go.AddComponent<T>();
		Set(script, "buttonsound", new AudioClip { name = "button" });
		return script;
	}

	/// <summary>
	/// A new object adds itself to Engine.all, so it belongs to the scene being built. The next
	/// Load destroys it unless its root is kept.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static Text Label(string name, string text, Transform parent = null)
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Button(string name, Transform parent = null) => Obj(name, parent).AddComponent<Button>();

	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}
