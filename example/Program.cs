// The host's part of the game, in place of the Unity player: the scenes' contents, boot, the
// keyboard and trigger input read from standard input, and printing what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program
{
	/// <summary>
	/// bgm and se are the AudioSources the Boot builder creates and fade is the UI builder's panel
	/// image; Screen reads all three, so it may run only after Start has built the Boot and UI
	/// scenes.
	/// </summary>
	static AudioSource bgm, se;
	static Image fade;

	public static void Main()
	{
		// The first screen is printed before any input, so the starting state shows even on empty
		// input.
		Start();
		Console.WriteLine(Screen());
		string line;
		// ReadLine gives null at end of input, which ends the loop; a blank line trims to "" and
		// comes back as an unknown command.
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.WriteLine(Do(line.Trim()));
		}
	}

	// Registers the scenes and boots up to the title.
	public static void Start()
	{
		// The builders must be registered before Boot, since any scene load queued during boot
		// looks its name up in Host.scenes.
		Scenes();
		Host.Boot(typeof(BootManager).Assembly);
		// Each Step first builds the scenes queued before it, so a scene queued while the first
		// frame runs is built only in the second.
		Host.Step();
		Host.Step();
	}

	// enter, wait SECONDS, touch NAME; anything else is said and changes nothing.
	public static string Do(string command)
	{
		// The limit of 2 keeps everything after the first space as one argument, so a name that
		// contains spaces stays whole.
		var w = command.Split(' ', 2);
		if (w[0] == "enter") {
			Host.Press(KeyCode.Return);
		} else if (w[0] == "wait") {
			float seconds = -1;
			// A missing, unparsable or negative number is rejected without running any frame;
			// "wait 0.9" runs 0.9 / 0.02 = 45 frames.
			if (w.Length < 2 || !float.TryParse(w[1], out seconds) || seconds < 0) return "bad number: " + command;
			Host.Run(seconds);
		} else if (w[0] == "touch") {
			// Find sees only active objects of loaded scenes, so a hidden object or a prefab gives
			// the "no active object" reply.
			var target = w.Length < 2 ? null : GameObject.Find(w[1]);
			var player = GameObject.Find("Player");
			if (target == null || player == null) return "no active object: " + command;
			// Each script on the target with an OnTriggerEnter gets the player's collider; the
			// Step after it lets Update and coroutines react before the screen is read.
			target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
			Host.Step();
		} else {
			return "unknown command: " + command;
		}
		// Every accepted command answers with the whole screen.
		return Screen();
	}

	public static string Screen()
	{
		// Text with alpha 0 is left out, and a text that is partly faded also shows its alpha and
		// world position.
		var s = "scenes: " + string.Join(", ", Host.loaded) + $"\nfade: {fade.color.a:0.##}\n";
		foreach (var t in Host.Live<Text>())
			if (t.color.a > 0) s += $"{t.gameObject.name}: {t.text}" + (t.color.a < 1 ? $" (alpha {t.color.a:0.##} at {t.transform.position})" : "") + "\n";
		// With no clip set, the name prints empty.
		s += $"bgm: {bgm.clip?.name} ({(bgm.isPlaying ? "playing" : "stopped")})\nse: {se.oneShot?.name}\n";
		// Boot and UI are left out of the listing; each other loaded scene lists its active
		// objects in the order they were made.
		foreach (var scene in Host.loaded.Except(new[] { "Boot", "UI" }))
			s += scene + ": " + string.Join(", ", Host.objects.Where(g => g.scene == scene && g.activeInHierarchy).Select(g => g.name)) + "\n";
		var player = GameObject.Find("Player");
		if (player != null) s += $"player: {player.transform.position}\n";
		var camera = Camera.main;
		if (camera != null) {
			var through = "";
			// The walk starts at the camera's last output and goes back through each source,
			// putting each shader name in front, so names read in drawing order; it stops at the
			// camera's own render, which has no material, and Twirl then Vortex gives " Twirl
			// Vortex".
			for (var rt = camera.targetTexture; rt?.material != null; rt = rt.source) through = " " + rt.material.shader.name + through;
			s += $"camera: {camera.transform.rotation.eulerAngles}, drawn through{through}\n";
		}
		return s;
	}

	static void Scenes()
	{
		// Prefabs, made outside any scene.
		var gift = new GameObject("Gift");
		// Host.building is null here, so these objects belong to no scene and are never live; they
		// serve only as originals for Instantiate.
		gift.AddComponent<Collider>();
		Add<GiftItem>(gift, "getSound", Clip("pickup"));
		Add<Rotate>(gift, "angleSpeed", new Vector3(0, 90, 0));
		var effect = new GameObject("PenaltyEffect");
		var effectTime = Label(effect, "PenaltyTime", "");
		// texts and timeText both hold the same label, so when a clone is made both are redirected
		// to the clone's own label.
		Add<ChangeTimeEffect>(effect, "texts", new[] { Label(effect, "PenaltySign", "-"), effectTime }, "timeText", effectTime);

		Host.scenes["Boot"] = () => {
			// These keys must match the giftKey of the houses in Town1 and Town2.
			Add<CommonData>(new GameObject("CommonData"), "giftKeys", new[] { "Town1_1", "Town1_2", "Town2_1" });
			Add<SceneChanger>(new GameObject("SceneChanger"), "initialFieldScene", "Town1", "titleScene", "Title");
			var g = new GameObject("BgmManager");
			bgm = g.AddComponent<AudioSource>();
			// Each object[] row becomes one element of the script's struct array, its values in
			// field order.
			Add<BgmManager>(g, "audioSource", bgm, "bgms", new[] { new object[] { "Title", Clip("title") }, new object[] { "Field", Clip("field") } });
			g = new GameObject("SoundManager");
			se = g.AddComponent<AudioSource>();
			Add<SoundManager>(g, "audioSource", se);
			new GameObject("GameOverChecker").AddComponent<GameOverChecker>();
		};

		Host.scenes["UI"] = () => {
			var ui = new GameObject("UI");
			var game = Child(ui, "GameUI");
			var result = Child(ui, "Result");
			var effectPos = Child(ui, "ChangeEffectPos");
			// The parent sits at the origin, so the world position is (0, 2, 0).
			effectPos.transform.localPosition = new Vector3(0, 2, 0);
			fade = Child(ui, "FadePanel").AddComponent<Image>();
			// The fade panel starts fully opaque black.
			fade.color = new Color(0, 0, 0, 1);
			Add<UIManager>(ui, "remainTime", Label(game, "RemainTime", ""), "hasGifts", Label(game, "HasGifts", ""),
				"givenGifts", Label(game, "GivenGifts", ""), "penaltyEffect", effect, "changeEffectPos", effectPos.transform,
				"fadePlane", fade, "gameUI", game, "resultUI", Add<ResultUI>(result, "format", "Delivered: {0}", "text", Label(result, "ResultText", "")));
		};

		Host.scenes["Title"] = () => {
			var title = new GameObject("Title");
			Add<TitleUI>(title, "decide", Clip("decide"));
			Add<SceneBgm>(title, "bgmName", "Title");
			Label(title, "PressEnter", "Press Enter");
		};

		Host.scenes["Town1"] = () => {
			// Town1's points are FromTown2 at (20, 0, 0) and Respawn at (0, 0, -5); the Hole below
			// warps to Respawn.
			var warp = Player(Point("FromTown2", 20, 0), Point("Respawn", 0, -5));
			Add<GiftGenerator>(new GameObject("GiftGenerator"), "gift", gift, "giftPoints",
				new[] { Place("GiftPoint1", 3, 3).transform, Place("GiftPoint2", -3, 3).transform, Place("GiftPoint3", 0, 8).transform });
			Add<GiftMarker>(Place("House1", 5, 10), "sound", Clip("deliver"), "giftKey", "Town1_1");
			Add<GiftMarker>(Place("House2", -5, 10), "sound", Clip("deliver"), "giftKey", "Town1_2");
			Add<PenaltyZone>(Place("Hole", 0, 5), "warpManager", warp, "warpPoint", "Respawn", "warpSound", Clip("warp"), "penaltyTime", 30);
			// The warp point name must be one registered by the Player call of the scene it leads
			// to.
			Add<SceneChangeZone>(Place("ToTown2", 25, 0), "nextScene", "Town2", "warpPoint", "FromTown1");
			Field();
		};

		Host.scenes["Town2"] = () => {
			Player(Point("FromTown1", -20, 0));
			Add<GiftMarker>(Place("House3", 0, 10), "sound", Clip("deliver"), "giftKey", "Town2_1");
			Add<SceneChangeZone>(Place("ToTown1", -25, 0), "nextScene", "Town1", "warpPoint", "FromTown2");
			var floor = Place("Ice2Floor", 10, 5);
			// The floor starts inactive, so it is not listed until something activates it.
			floor.SetActive(false);
			Add<UnlockIce2Floor>(Place("Switch", 5, 0), "ice2Floor", floor);
			Place("IceBridge", 10, 10).AddComponent<Ice2PazzleUnlock>();
			Field();
		};
	}

	// The player with its camera, and the WarpManager with its warp points.
	static WarpManager Player(params object[][] warpPoints)
	{
		// The touch command passes this collider, and the Player name is what Do and Screen look
		// for.
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		var camera = Child(player, "Camera");
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 2, -4);
		camera.transform.rotation = Quaternion.Euler(new Vector3(20, 45, 0));
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraAdjuster>();
		// Host.Step chains OnRenderImage in component order, so Twirl, added first, draws before
		// Vortex.
		Add<Twirl>(camera, "shader", new Shader { name = "Twirl" });
		Add<Vortex>(camera, "shader", new Shader { name = "Vortex" });
		// Passing the rows as object[][] makes Host.Set build the script's struct array from them.
		return Add<WarpManager>(new GameObject("WarpManager"), "player", player.transform, "warpPoints", warpPoints);
	}

	/// <summary>
	/// The row is name then transform, which must match the order of the warp point struct's
	/// fields.
	/// </summary>
	static object[] Point(string name, float x, float z) => new object[] { name, Place(name, x, z).transform };

	static GameObject Place(string name, float x, float z)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	// What every field has: the time limit, the gift cap and the field BGM.
	static void Field()
	{
		var g = new GameObject("Field");
		g.AddComponent<TimeManager>();
		g.AddComponent<NewGiftUpdater>();
		Add<SceneBgm>(g, "bgmName", "Field");
	}

	static GameObject Child(GameObject parent, string name)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static Text Label(GameObject parent, string name, string text)
	{
		var t = Child(parent, name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	// Adds a script with its serialized fields, given as name, value pairs.
	static T Add<T>(GameObject g, params object[] fields) where T : Component
	{
		var c = g.AddComponent<T>();
		// Even entries are field names and odd ones their values; Host.Set also searches base
		// types for the field.
		for (int i = 0; i < fields.Length; i += 2) Host.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}
}
