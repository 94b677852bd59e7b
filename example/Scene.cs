/*
 * The engine's part: builds in code the scene that the game's scripts expect, from the classes of
 * src/ with blank art, and carries out the commands that stand for the frames, the player's input,
 * the buttons and the physics engine's reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Every label and every UI rect made through Label and Ui, in the order made; Build hands
	/// copies of both lists to InterfaceControler, so an object's place here is its index there.
	/// </summary>
	static readonly List<Text> texts = new List<Text>();
	static readonly List<RectTransform> rects = new List<RectTransform>();

	/// <summary>
	/// Must run before any command. It first clears the engine's scene, the coroutines, the saved
	/// values, the input and the ad state, and it resets the screen size, so each call starts the
	/// same scene afresh.
	/// </summary>
	public static void Build()
	{
		Engine.Reset();
		AdMobAndroid.initialised = AdMobAndroid.bannerShown = AdMobAndroid.interstitialRequested = AdMobAndroid.interstitialReady = false;
		AdMobAndroid.interstitialsShown = 0;
		Screen.width = 1280;
		Screen.height = 768;
		texts.Clear();
		rects.Clear();

		// Camera.main looks up the MainCamera tag; with half-height 5, the view is 10 units high.
		Camera camera = Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		camera.orthographicSize = 5;
		camera.gameObject.AddComponent<CameraControler>();

		GameObject manager = Make("GameManager");
		GameControler game = manager.AddComponent<GameControler>();
		UIManager ui = manager.AddComponent<UIManager>();
		ShopManager shop = manager.AddComponent<ShopManager>();
		MapManager maps = manager.AddComponent<MapManager>();
		manager.AddComponent<AdsControler>();
		// Clip index as the scripts play it: 0 is the looping music, 1 the death sound.
		Make("Sound").AddComponent<AudioSource>().gameObject.AddComponent<BackgoundSoundControler>().EffectUrl = new List<AudioClip> { Art<AudioClip>("music"), Art<AudioClip>("death") };
		Body("CleanUp", null, "Untagged", -12, 0).AddComponent<ShowGameOject>();

		game.CameraMain = camera.gameObject;
		game._ListBackground = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject background = Shown(Body("Background" + i, null, "Untagged", 0, 0, 20, 10));
			background.AddComponent<BackgroundControler>()._Index = i;
			game._ListBackground[i] = background.transform;
		}
		// A marker far left: a background entering it is moved 60 ahead, three widths of 20, as a
		// test shows going from -2.04 to 57.96.
		Body("BGLooper", null, "Untagged", -30, 0);

		GameObject hud = Ui("HUD", null);
		game._lbScore = Label("lbScore", hud);
		game._lbCoin = Label("lbCoin", hud);
		game._lbDefenceNum = Label("lbDefence", hud);
		game._lbAriseNum = Label("lbArise", hud);
		game._ListSpriteButtom = new[] { Art<Sprite>("pause"), Art<Sprite>("play") };
		game._ListImage = new[] { Ui("PauseButton", hud).AddComponent<Image>() };
		game._ListImage[0].sprite = game._ListSpriteButtom[0];
		game._Tuto = Ui("Tuto", hud).AddComponent<Image>().gameObject;

		// The scripts read _ListPanel by index: 0 game over, 1 start, 2 save me, 3 shop. Only the
		// start panel stays active.
		GameObject over = Ui("PopupGameOver", null), start = Ui("PopupStart", null), saveMe = Ui("PopupSaveMe", null), shopPopup = Ui("PopupShop", null);
		ui._ListPanel = new[] { over, start, saveMe, shopPopup };
		ui._ListTextOver = new[] { Label("lbBestScore", over), Label("lbOverScore", over), Label("lbSaveMeArise", saveMe) };
		shop._ListShop = new[] { Ui("ShopPage0", shopPopup), Ui("ShopPage1", shopPopup) };
		shop._ListText = new[] { Label("lbShopDefence", shopPopup), Label("lbShopArise", shopPopup), Label("lbShopCoin", shopPopup) };
		shop._ListImageButton = Enumerable.Range(0, 7).Select(i => Ui("ShopButton" + i, shopPopup).AddComponent<Image>()).ToArray();
		shop._ListSprite = new[] { Art<Sprite>("buy"), Art<Sprite>("noBuy"), Art<Sprite>("tabItems"), Art<Sprite>("tabPlayers") };
		over.SetActive(false);
		saveMe.SetActive(false);
		shopPopup.SetActive(false);
		shop._ListShop[1].SetActive(false);

		AniEvent tutorial = Ui("Tutorial", null).AddComponent<AniEvent>();
		tutorial.gameObject.AddComponent<Animator>();
		tutorial._Tuto = game._Tutorial = tutorial.gameObject;
		tutorial._PanelStartGame = start;
		tutorial.lbScore = Label("lbTutoScore", tutorial.gameObject);
		tutorial.gameObject.SetActive(false);

		InterfaceControler layout = Make("Interface").AddComponent<InterfaceControler>();
		// Eleven labels exist by here, so Text11 to Text21 fill texts to 22. Each label also adds
		// a rect, so rects reaches 39, and the loop below, which pads to 36, adds none as built.
		while (texts.Count < 22)
			Label("Text" + texts.Count, layout.gameObject);
		while (rects.Count < 36)
			Ui("Image" + rects.Count, layout.gameObject);
		layout._listTextScore = texts.ToList();
		layout._ListRectTransform = rects.ToList();

		// The Effect tag lets a test find the spawned copy. Prefab takes the original out of the
		// scene, so only copies made by Instantiate run.
		GameObject effect = Make("Explosion", null, "Effect");
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<Renderer>();
		effect.AddComponent<ParticleControler>();
		Engine.Prefab(effect);
		// The players and the sections are prefabs too, so no player or map is in the scene until
		// the game instantiates one.
		game._Player = new[] { Player("Player1", effect), Player("Player2", effect) };
		maps.MapInit = Map("MapInit", 20);
		maps._Map = new[] { Map("Map1", 20), Map("Map2", 24) };
	}

	/// <summary>
	/// The speed, turn and jump values yield the tests' numbers: 0.1 a frame gives x 2.2 after 22
	/// frames, 5 degrees a frame gives 100 after 20, and a jump sets velocity 8.
	/// </summary>
	static GameObject Player(string name, GameObject effect)
	{
		GameObject player = Body(name, null, "Player", 0, 0);
		PlayerControler controler = player.AddComponent<PlayerControler>();
		controler._Speed = 0.1f;
		controler._SpeedRotate = 5;
		controler._PowerJump = 8;
		controler.EffectAttack = effect;
		player.AddComponent<Rigidbody2D>();
		Shown(player);
		player.AddComponent<AudioSource>().clip = Art<AudioClip>("coin");
		foreach (string particle in new[] { "partilcle", "partilcleDefence1", "partilcleDefence2" })
			Make(particle, player).AddComponent<ParticleSystem>();
		Make("Boom", player, "Boom").AddComponent<CircleCollider2D>().isTrigger = true;
		Engine.Prefab(player);
		return player;
	}

	// A section (or MapInit) at the origin, width wide, with one of each thing that the scripts meet.
	static GameObject Map(string name, float width)
	{
		GameObject map = Shown(Body(name, null, "Map", 0, 0, width, 10));
		// Holder and its child Init sit at width/2 - 2 and Destroy at the mirror point, so at 8
		// and -8 for width 20. The map is at the origin, so these are offsets that copies keep.
		Body("Init", Body("Holder", map, "Untagged", width / 2 - 2, 0), "Untagged", width / 2 - 2, 0);
		Body("Destroy", map, "Untagged", -width / 2 + 2, 0);
		Shown(Body("Coin", map, "Coin", 3, -2)).AddComponent<CoinControler>();
		GameObject enemy = Shown(Body("Enemy", map, "Enemy", 6, 2));
		enemy.AddComponent<EnemyFallControler>();
		enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
		GameObject child = Make("EnemyChild", enemy);
		child.AddComponent<EnemyChildControler>();
		child.AddComponent<CircleCollider2D>().isTrigger = true;
		Shown(Body("GroundAbove", map, "GroundAbove", 5, 3));
		Shown(Body("Ground", map, "Ground", 0, -4)).AddComponent<GroundFallControler>();
		Shown(Body("ObstructFall", map, "ObstructFall", 7, 4));
		Shown(Body("ObssFall", map, "ObssFall", 8, -4));
		Shown(Body("Obstacle", map, "Untagged", 4, 0)).AddComponent<ObstrucstionControler>();
		Engine.Prefab(map);
		return map;
	}

	/// <summary>
	/// The GameObject constructor adds the object to the scene. Setting the parent never moves it,
	/// since positions are world space.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		return g;
	}

	static GameObject Body(string name, GameObject parent, string tag, float x, float y, float width = 1, float height = 1)
	{
		GameObject g = Make(name, parent, tag);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	static GameObject Shown(GameObject g)
	{
		g.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(g.name);
		return g;
	}

	// A UI object: each one's rect is laid out by InterfaceControler.
	static GameObject Ui(string name, GameObject parent)
	{
		GameObject g = Make(name, parent);
		rects.Add(g.AddComponent<RectTransform>());
		return g;
	}

	static Text Label(string name, GameObject parent)
	{
		Text text = Ui(name, parent).AddComponent<Text>();
		text.fontSize = 30;
		texts.Add(text);
		return text;
	}

	static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	/// <summary>
	/// Takes the first active object, in scene order, whose name or tag matches. With no match,
	/// First throws, and Run prints that as an error line.
	/// </summary>
	public static GameObject Find(string nameOrTag) =>
		Engine.active.First(g => g.name == nameOrTag || g.tag == nameOrTag);

	// Carries out one command line and returns what it prints.
	public static string Run(string line)
	{
		// Blank entries are dropped, so extra spaces are harmless, and an empty line falls through
		// to can't read.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a.Length == 0 ? "" : a[0])
			{
				case "frames":
					// Each frame adds 0.02 s, so 50 frames make one second; the loop stops early
					// once a script quits.
					for (int i = int.Parse(a[1]); i > 0 && !Application.quitRequested; i--)
						Engine.Frame(0.02f);
					return "";
				case "tap":
					// Screen pixels from the bottom left, seen by the next frame only, since each
					// frame clears the buttons.
					Input.mousePosition = new Vector3(Number(a[1]), Number(a[2]), 0);
					Input.buttons.Add(0);
					return "";
				case "key":
					Input.keys.Add(Enum.Parse<KeyCode>(a[1]));
					return "";
				case "click":
					// The command names Type.Method, then gives integer arguments. The public
					// method runs on the first component of that type, inactive objects included.
					// DoNotWrapExceptions lets the script's own exception reach the catch.
					string[] target = a[1].Split('.');
					Component component = Engine.scene.SelectMany(g => g.components).First(c => c.GetType().Name == target[0]);
					component.GetType().GetMethod(target[1]).Invoke(component, BindingFlags.DoNotWrapExceptions, null, a.Skip(2).Select(n => (object)int.Parse(n)).ToArray(), null);
					return "";
				case "enter":
				case "exit":
				case "hit":
					// Both sides get the message, first then second, each with the other as its
					// contact: a collider for enter and exit, a Collision2D for hit.
					GameObject first = Find(a[1]), second = Find(a[2]);
					string message = a[0] == "enter" ? "OnTriggerEnter2D" : a[0] == "exit" ? "OnTriggerExit2D" : "OnCollisionEnter2D";
					first.SendMessage(message, Contact(a[0], second));
					second.SendMessage(message, Contact(a[0], first));
					return "";
				case "move":
					Find(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), 0);
					return "";
				case "save":
					PlayerPrefs.SetString(a[1], a[2]);
					return "";
				case "show":
					return Show();
			}
		}
		catch (Exception e)
		{
			// Missing words, bad numbers or a failing script come back as one line; whatever the
			// command did before the throw stays done.
			return e.GetType().Name + ": " + e.Message + "\n";
		}
		return "can't read: " + line + "\n";
	}

	static object Contact(string kind, GameObject other) =>
		kind == "hit" ? new Collision2D { gameObject = other } : other.GetComponent<Collider2D>();

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// A line for each active object that shows or plays something.
	static string Show()
	{
		// Prints one line for each active object with at least one reported component. Objects
		// follow scene order, and components follow the order added.
		StringBuilder screen = new StringBuilder();
		foreach (GameObject g in Engine.active)
		{
			List<string> shown = new List<string>();
			foreach (Component c in g.components)
			{
				switch (c)
				{
					case Text t: shown.Add("text \"" + t.text + "\" size " + t.fontSize); break;
					case Image i: shown.Add("sprite " + i.sprite?.name); break;
					case SpriteRenderer r: shown.Add("sprite " + r.sprite?.name); break;
					case RectTransform r: shown.Add("rect " + r.sizeDelta + " at " + r.anchoredPosition); break;
					case AudioSource s: shown.Add("clip " + s.clip?.name + (s.isPlaying ? " playing" : " stopped") + (s.loop ? " looping" : "")); break;
					case ParticleSystem p: shown.Add("emission " + p.emissionRate); break;
					case Animator n: shown.Add("animator " + string.Join(" ", n.bools.Select(b => b.Key + "=" + b.Value))); break;
					case Rigidbody2D b: shown.Add("velocity " + b.velocity + " gravity " + b.gravityScale); break;
				}
			}
			if (shown.Count > 0)
				screen.AppendLine(g.name + " [" + g.tag + "] " + g.transform.position + ": " + string.Join(", ", shown));
		}
		return screen.ToString();
	}
}
