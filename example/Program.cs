// The host's part of the game, in place of the Unity player: the scenes' contents, boot, the
// keyboard and trigger input read from standard input, and printing what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static AudioSource bgm, se;
	static Image fade;

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.WriteLine(Do(line.Trim()));
		}
	}

	// Registers the scenes and boots up to the title.
	public static void Start()
	{
		Scenes();
		Host.Boot(typeof(BootManager).Assembly);
		Host.Step();
		Host.Step();
	}

	// enter, wait SECONDS, touch NAME; anything else is said and changes nothing.
	public static string Do(string command)
	{
		var w = command.Split(' ', 2);
		if (w[0] == "enter") {
			Host.Press(KeyCode.Return);
		} else if (w[0] == "wait") {
			float seconds = -1;
			if (w.Length < 2 || !float.TryParse(w[1], out seconds) || seconds < 0) return "bad number: " + command;
			Host.Run(seconds);
		} else if (w[0] == "touch") {
			var target = w.Length < 2 ? null : GameObject.Find(w[1]);
			var player = GameObject.Find("Player");
			if (target == null || player == null) return "no active object: " + command;
			target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
			Host.Step();
		} else {
			return "unknown command: " + command;
		}
		return Screen();
	}

	public static string Screen()
	{
		var s = "scenes: " + string.Join(", ", Host.loaded) + $"\nfade: {fade.color.a:0.##}\n";
		foreach (var t in Host.Live<Text>())
			if (t.color.a > 0) s += $"{t.gameObject.name}: {t.text}" + (t.color.a < 1 ? $" (alpha {t.color.a:0.##} at {t.transform.position})" : "") + "\n";
		s += $"bgm: {bgm.clip?.name} ({(bgm.isPlaying ? "playing" : "stopped")})\nse: {se.oneShot?.name}\n";
		foreach (var scene in Host.loaded.Except(new[] { "Boot", "UI" }))
			s += scene + ": " + string.Join(", ", Host.objects.Where(g => g.scene == scene && g.activeInHierarchy).Select(g => g.name)) + "\n";
		var player = GameObject.Find("Player");
		if (player != null) s += $"player: {player.transform.position}\n";
		return s;
	}

	static void Scenes()
	{
		// A prefab, made outside any scene.
		var effect = new GameObject("PenaltyEffect");
		var effectTime = Label(effect, "PenaltyTime", "");
		Add<ChangeTimeEffect>(effect, "texts", new[] { Label(effect, "PenaltySign", "-"), effectTime }, "timeText", effectTime);

		Host.scenes["Boot"] = () => {
			Add<CommonData>(new GameObject("CommonData"), "giftKeys", new[] { "Town1_1", "Town1_2", "Town2_1" });
			Add<SceneChanger>(new GameObject("SceneChanger"), "initialFieldScene", "Town1", "titleScene", "Title");
			var g = new GameObject("BgmManager");
			bgm = g.AddComponent<AudioSource>();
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
			effectPos.transform.localPosition = new Vector3(0, 2, 0);
			fade = Child(ui, "FadePanel").AddComponent<Image>();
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
			var player = Player();
			Add<WarpManager>(new GameObject("WarpManager"), "player", player);
			Field();
		};
	}

	static Transform Player()
	{
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		var camera = Child(player, "Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return player.transform;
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
		for (int i = 0; i < fields.Length; i += 2) Host.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}
}
