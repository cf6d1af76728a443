// The start: does the engine's part. It builds the scenes in code, with every field set as the scene would
// set it, and plays host events read from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Objects whose active flag Show prints even while they are hidden; the component lines are
	/// printed only for objects active in the hierarchy, so without this list a hidden panel would
	/// not appear at all.
	/// </summary>
	private static readonly string[] Panels = { "StartPanel", "Settings", "RateUs", "NewHighscore", "Verify", "NEW" };

	public static void Main(string[] args) {
		// Invariant culture makes float.Parse read a dot in touch coordinates and makes printed
		// numbers such as 0.043 use a dot on any machine, which the tests' strings rely on.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The size comes from the arguments only when both width and height are given; a single
		// argument is ignored and 720 x 1280 is used.
		Screen.width = args.Length > 1 ? int.Parse(args[0]) : 720;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : 1280;
		// Each scene is a builder that Engine.LoadScene runs after clearing the objects not kept;
		// the start screen and the level are built by the same BuildGame.
		Engine.scenes["Splash"] = () => Make("SplashScreen").AddComponent<SplashScreen>();
		Engine.scenes["StartScreen"] = BuildGame;
		Engine.scenes["Level"] = BuildGame;
		// Loading only makes objects: no Start runs until a frames command, because Engine.Frame
		// is what starts behaviours.
		Engine.LoadScene("Splash");
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Empty entries are dropped, so extra spaces do no harm; blank lines and lines
			// starting with # are skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !words[0].StartsWith("#")) {
				Play(words);
			}
		}
	}

	private static void Play(string[] words) {
		switch (words[0]) {
		case "frames":
			// Each frame is a sixtieth of a second before timeScale; a missing count makes
			// words[1] throw.
			for (int i = 0; i < int.Parse(words[1]); i++) {
				Engine.Frame(1f / 60);
			}
			break;
		case "touch":
			// A touch or click holds for the next frame only, since Engine.Frame clears both at
			// its end.
			Engine.Touch(float.Parse(words[1]), float.Parse(words[2]));
			break;
		case "click":
			Engine.Click(float.Parse(words[1]), float.Parse(words[2]));
			break;
		case "hit":
			// The rest of the line is the name, so names with spaces work; the car gets
			// OnTriggerEnter with that object's Collider, as on contact.
			GameObject other = Find(string.Join(" ", words.Skip(1)));
			if (other != null) {
				Find("Car").SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
			}
			break;
		case "send":
			// The last word is the argument when it reads as an int or else as a bool
			// (bool.TryParse ignores case); the word before it is the method, and the words
			// between make the object's name. For send Main Camera SetGameState 3, end goes from 4
			// to 3, Take(2) gives Main Camera and 3 is passed; for send GameController Replay, end
			// stays 2, Take(1) gives GameController and null is passed.
			object arg = null;
			int end = words.Length - 1;
			if (int.TryParse(words[end], out int number)) {
				arg = number;
			} else if (bool.TryParse(words[end], out bool flag)) {
				arg = flag;
			}
			if (arg != null) {
				end--;
			}
			Find(string.Join(" ", words.Skip(1).Take(end - 1)))?.SendMessage(words[end], arg);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	/// <summary>
	/// GameObject.Find sees only objects active in the hierarchy, so a hidden object is reported
	/// here as missing.
	/// </summary>
	private static GameObject Find(string name) {
		GameObject found = GameObject.Find(name);
		if (found == null) {
			Console.WriteLine("no object named " + name);
		}
		return found;
	}

	/// <summary>
	/// The object sits at (x, 0, z) relative to its parent; one made inactive is not found by name
	/// and its behaviours do not start until it is activated.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0, bool active = true) {
		GameObject made = new GameObject(name);
		if (parent != null) {
			made.transform.SetParent(parent.transform);
		}
		made.transform.localPosition = new Vector3(x, 0, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// With counter set, a ScoreCounter on the same object is pointed at this Text; the score and
	/// coin labels are made this way.
	/// </summary>
	private static Text MakeText(string name, GameObject parent = null, bool counter = false) {
		Text text = Make(name, parent).AddComponent<Text>();
		if (counter) {
			text.gameObject.AddComponent<ScoreCounter>().txtScore = text;
		}
		return text;
	}

	private static T[] Named<T>(Func<string, T> make, params string[] names) {
		return names.Select(make).ToArray();
	}

	/// <summary>
	/// Children are named after the row, as easy0-row0-clown; names starting with clown, clown2
	/// included, are tagged Clown and get an Animator, the rest are tagged Obstacle, and each gets
	/// a Collider so hit can pass it. All start at the row's origin.
	/// </summary>
	private static GameObject Row(GameObject group, string name, float z, params string[] obstacles) {
		GameObject row = Make(name, group, 0, z);
		row.AddComponent<Sort>();
		foreach (string obstacle in obstacles) {
			GameObject made = Make(name + "-" + obstacle, row);
			made.tag = obstacle.StartsWith("clown") ? "Clown" : "Obstacle";
			made.AddComponent<Collider>();
			if (made.tag == "Clown") {
				made.AddComponent<Animator>();
			}
		}
		return row;
	}

	// The game scene, for both "StartScreen" and "Level"; objects are made in the order their Starts need.
	private static void BuildGame() {
		GameObject road = Make("Road");
		GameObject[] segments = new GameObject[2];
		Transform[] anchors = new Transform[2];
		GameObject[][] groups = new GameObject[3][];
		string[] levels = { "easy", "medium", "hard" };
		for (int level = 0; level < 3; level++) {
			groups[level] = new GameObject[2];
		}
		// Segment s lies at z 20·s with its anchor at local z 20, so the anchors are at world z 20
		// and 40; each segment holds one group per level, named as easy0 or hard1, with rows at z
		// 5 and 12.
		for (int s = 0; s < 2; s++) {
			segments[s] = Make("Segment" + s, road, 0, 20 * s);
			anchors[s] = Make("Anchor" + s, segments[s], 0, 20).transform;
			for (int level = 0; level < 3; level++) {
				GameObject group = groups[level][s] = Make(levels[level] + s, segments[s]);
				Row(group, group.name + "-row0", 5, "clown", "cone");
				Row(group, group.name + "-row1", 12, "cone", "clown", "clown2");
			}
		}

		ServerImage servImg = Make("ServerImage").AddComponent<ServerImage>();
		servImg.imgToUpdate = Make("PromoImage").AddComponent<Image>();
		servImg.txtNEWUpdate = MakeText("NEW");
		servImg.txtNEWUpdate.text = "NEW";

		GameObject cam = Make("Main Camera", null, -0.1f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Animator>();
		cam.AddComponent<GameStateHelper>();

		GameObject music = Make("bgBackgroundmusic");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		music.GetComponent<AudioSource>().volume = 0.043f;
		music.AddComponent<BackgroundMusic>();

		SoundManager sm = Make("SoundManager").AddComponent<SoundManager>();
		sm.gameObject.AddComponent<AudioSource>().volume = 0.1f;
		sm.externAS = Make("SoundLoop", sm.gameObject).AddComponent<AudioSource>();
		sm.externAS.volume = 0.1f;
		sm.Sounds = Named(n => new AudioClip { name = n }, "engine", "button", "crash", "clown");

		GameObject car = Make("Car", null, -0.12f);
		MonkeyController player = car.AddComponent<MonkeyController>();
		car.AddComponent<Animator>();
		car.AddComponent<Collider>();
		GameObject[] cars = Named(n => Make(n, car), "Car1", "Car2", "Car3", "Car4");
		foreach (GameObject model in cars) {
			Make("Body", model).AddComponent<Renderer>();
		}

		GameObject menu = Make("Menu");
		menu.AddComponent<Animator>();
		Button sound = Make("SoundButton", menu).AddComponent<Button>();
		sound.image = sound.gameObject.AddComponent<Image>();
		Button rewarded = Make("RewardedAd", menu).AddComponent<Button>();
		GameObject verify = Make("Verify", menu, 0, 0, false);

		// These components get their fields only further down, which is still in time: no Start
		// runs before Engine.Frame, after BuildGame has returned.
		GameController gc = Make("GameController").AddComponent<GameController>();
		LevelReloader reloader = Make("LevelReloader").AddComponent<LevelReloader>();
		Shop shop = Make("Shop").AddComponent<Shop>();

		gc.Player = player;
		gc.MenuAnims = menu.GetComponent<Animator>();
		gc.MoveObject = road.transform;
		gc.LastTreeTrunk = segments[0];
		gc.lastAnkor = anchors[0];
		gc.nextTreeTrunk = segments[1];
		gc.nextAnkor = anchors[1];
		gc.easy = groups[0];
		gc.medium = groups[1];
		gc.hard = groups[2];
		gc.servImg = servImg;
		gc.SM = sm;
		gc.btnSound = sound;
		gc.SoundSprites = Named(n => new Sprite { name = n }, "SoundOn", "SoundOff");
		gc.goStart = Make("StartPanel", menu);
		gc.goEinstellungen = Make("Settings", menu, 0, 0, false);
		gc.rateUs = Make("RateUs", menu, 0, 0, false);
		gc.txtNewHS = Make("NewHighscore", menu, 0, 0, false);
		gc.txtPoints = MakeText("Points", menu);
		gc.txtHighscore = MakeText("Highscore", menu);
		gc.txtCurrentScore = MakeText("CurrentScore", menu, true);
		gc.txtCoins = MakeText("Coins", menu, true);
		gc.txtNewCoinsGameOver = MakeText("NewCoins", menu, true);
		gc.btnRewardedAd = rewarded;
		gc.txtewardedAd = MakeText("RewardedAdText", rewarded.gameObject);
		gc.mShop = shop;
		reloader.gc = gc;
		reloader.scoreCounter = gc.txtCurrentScore.GetComponent<ScoreCounter>();

		shop.txtBananas = MakeText("ShopCoins", shop.gameObject, true);
		gc.ShopBananaScoreCounter = shop.txtBananas.GetComponent<ScoreCounter>();
		shop.goVerify = verify;
		shop.CurrentItem = Make("VerifyCar", verify).AddComponent<Image>();
		shop.Cars = cars;
		shop.Colors = Named(n => new Material { name = n }, "Red", "Blue", "Green", "Yellow");
		// Item i costs costs[i] and gets model i + 1 and colour i; the tests expect item 1, at
		// 200, to show as Car2 with the Blue material once bought and activated.
		int[] costs = { 0, 200, 400, 20000 };
		shop.Items = new Item[costs.Length];
		for (int i = 0; i < costs.Length; i++) {
			Item item = shop.Items[i] = Make("Item" + i, shop.gameObject).AddComponent<Item>();
			item.gameObject.AddComponent<Button>();
			item.id = i;
			item.cost = costs[i];
			item.model = i + 1;
			item.color = i;
			item.txtCosts = MakeText("Item" + i + "Cost", item.gameObject);
			item.txtCosts.text = "" + costs[i];
		}
	}

	// What a player would see, one name: value a line.
	private static void Show() {
		Console.WriteLine("state: " + GameController.GameState);
		Console.WriteLine("PAUSE: " + GameController.PAUSE);
		Console.WriteLine("CONFIG: " + GameController.CONFIG);
		Console.WriteLine("GAMEOVER: " + GameController.GAMEOVER);
		Console.WriteLine("points: " + GameController.Points);
		Console.WriteLine("coins: " + Shop.COINS);
		Console.WriteLine("timeScale: " + Time.timeScale);
		// Objects print in the order they were made; the Where tests the object, not the
		// component, so an object not active in the hierarchy prints no component lines.
		foreach (GameObject o in Engine.objects) {
			if (Panels.Contains(o.name)) {
				Console.WriteLine("active " + o.name + ": " + o.activeSelf);
			}
			foreach (Component c in o.components.Where(c => o.activeInHierarchy)) {
				string said = Describe(c, o.name);
				if (said != null) {
					Console.WriteLine(said);
				}
			}
		}
		// The ints sit in a SortedDictionary, so prefs print by key, whatever order they were set
		// in.
		foreach (var pref in PlayerPrefs.ints) {
			Console.WriteLine("pref " + pref.Key + ": " + pref.Value);
		}
	}

	/// <summary>
	/// The first matching case wins, so only the Road's Transform prints, and Animators on clowns
	/// are left to the row lines of Sort; any other component gives null and prints nothing.
	/// </summary>
	private static string Describe(Component c, string name) {
		switch (c) {
		case Transform road when name == "Road":
			// 0.## keeps at most two decimals and drops trailing zeros, so 3.840 prints as 3.84.
			return "road z: " + road.position.z.ToString("0.##");
		case Text text:
			return "text " + name + ": " + text.text.Replace("\n", "").Replace("  ", " ");
		case Animator anim when c.tag != "Clown":
			return "anim " + name + ": " + string.Join(" ", anim.bools.Select(b => b.Key + "=" + b.Value)) + " | " + string.Join(" ", anim.triggers);
		case MonkeyController monkey:
			return "lane: " + monkey.spur + "\ncar x: " + monkey.transform.position.x.ToString("0.##");
		case Camera camera:
			return "camera x: " + camera.transform.position.x.ToString("0.##");
		case Renderer renderer:
			// A renderer sits on a model's Body, so its parent's name is the model, as Car2.
			return "active car: " + c.transform.parent.gameObject.name + " " + renderer.material?.name;
		case Item item:
			return "item " + item.id + ": owned " + item.owns + ", active " + item.activ + ", label " + item.txtCosts.text;
		case Button button:
			return "button " + name + ": interactable " + button.interactable;
		case Image image:
			return "image " + name + ": " + image.sprite?.name;
		case AudioSource audio:
			return "volume " + name + ": " + audio.volume;
		case Sort sort:
			// objects is null until the row has been sorted, giving an empty list; each entry is
			// its tag, x and any triggers, trimmed when it has none.
			return "row " + name + " z " + sort.transform.position.z.ToString("0.##") + ": " + string.Join(", ", (sort.objects ?? new GameObject[0]).Select(x => (x.tag + " " + x.transform.position.x + " " + string.Join(" ", x.GetComponent<Animator>()?.triggers ?? Enumerable.Empty<string>())).Trim()));
		}
		return null;
	}
}
