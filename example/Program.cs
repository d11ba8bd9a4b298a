// Console host: the Unity engine's host part for the game's scripts. It builds the splash and game
// scenes in code, with blank placeholders for art and sound, runs them on the stand-in's frame loop
// and turns typed commands into the player's touches and button presses.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main turns each input line into one of these calls, and the tests call Splash, Level, Tap, Press
/// and Label directly. Each scene call first empties the scene, while GameManager's statics carry
/// over.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every frame the host runs moves game time on by this step, so Wait (1) runs 50 frames and
	/// Splash's 500-frame cap is 10 seconds.
	/// </summary>
	const float FrameTime = 0.02f;
	const string Usage = "commands: splash | level N | wait S | tap X Y | timer | lightning | bomb | show";
	/// <summary>
	/// The current level's Background, replaced by each Level call; the power-up commands and Show
	/// read it.
	/// </summary>
	public static Background Game;

	public static void Main (string[] args)
	{
		Application.platform = RuntimePlatform.Android;
		// The first argument, if there is one, names the data folder. CreateDirectory leaves an
		// existing folder and its files as they are.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "BallonGame");
		Directory.CreateDirectory (Application.persistentDataPath);
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words.FirstOrDefault ())
				{
					case "splash":
						Console.WriteLine ("asks for " + Splash ());
						Console.WriteLine ($"reward day {GameManager.GoldDay}, gold {GameManager.GoldCount}, timer {GameManager.TimerCount}, lightning {GameManager.LightningCount}, bomb {GameManager.BombCount}");
						Console.WriteLine ($"music {GameManager.MusicVolume}, sound {GameManager.SoundVolume}, vibrate {GameManager.Vibrate}, levels 1-5: {string.Join (" ", GameManager.LevelStatus.Take (5))}");
						break;
					case "level": Level (int.Parse (words[1])); break;
					case "wait": Wait (Number (words[1])); break;
					case "tap": Tap (Number (words[1]), Number (words[2])); break;
					case "timer": Press (Game.ReduceSpeedOfBallons); break;
					case "lightning": Press (Game.ExplodeLightning); break;
					case "bomb": Press (Game.ExplodeBomb); break;
					case "show": Show (); break;
					default: Console.WriteLine (Usage); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				// A missing argument (words [1] past the end) or a word that is not a number lands
				// here, prints the usage and lets the loop go on.
				Console.WriteLine (Usage);
			}
		}
	}

	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	// Opens the splash scene and runs it until it asks for a level
	public static string Splash ()
	{
		Engine.Clear ();
		// Cleared so the loop below stops only on a LoadLevel call made during this splash; if
		// none comes within 500 frames, null is returned.
		Application.loadedLevelName = null;
		new GameObject ("SplashScreen").AddComponent<SplashScreen> ();
		for (int i = 0; i < 500 && Application.loadedLevelName == null; i++)
			Engine.Frame (FrameTime);
		return Application.loadedLevelName;
	}

	// Opens the game scene at the given level, as the menu does
	public static void Level (int level)
	{
		// Only builds the scene. The scripts' Start runs in the next Engine.Frame, once every
		// object below exists, which is why the tests' Play runs one frame after this.
		Engine.Clear ();
		GameManager.CurrentLevel = level;
		// Size 5 makes the view run from y -5 to 5, the height past which a balloon leaves.
		new GameObject ("Main Camera").AddComponent<Camera> ().orthographicSize = 5;
		new GameObject ("txtLevel").AddComponent<Text> ();
		new GameObject ("BallonSpawnSlider").AddComponent<Slider> ();
		for (int i = 1; i <= 5; i++)
			new GameObject ("BallonEscaped" + i).AddComponent<Image> ();
		foreach (string button in new[] { "btnTime", "btnLightning", "btnBomb" })
			Child (new GameObject (button), "Text").AddComponent<Text> ();
		GameObject background = new GameObject ("Background");
		background.AddComponent<AudioSource> ().clip = new AudioClip { name = "LevelWon" };
		Game = background.AddComponent<Background> ();
		// The tag lets FindGameObjectsWithTag find the clones, and the collider is what
		// OverlapPoint hits. Prefab takes the original out of the scene, so only clones update or
		// get found.
		Game.Ballon = Prefab (new GameObject ("Ballon") { tag = "Ballon" }, typeof (Ballon), typeof (Animator), typeof (PolygonCollider2D));
		Game.FinalWaveMsg = Prefab (new GameObject ("FinalWaveMsg") { tag = "Msg" }, typeof (FinalWaveMsg));
		GameObject msg = new GameObject ("LevelOverMsg");
		msg.AddComponent<LevelOverMsg> ().Coin = new AudioClip { name = "Coin" };
		// Gold is the first child with a Text, so Show's lookup from levelresult's parent reads
		// this one.
		Child (msg, "Gold").AddComponent<Text> ();
		Child (msg, "levelresult").AddComponent<Image> ();
		Child (msg, "btnNextLevel");
		Child (msg, "LevelResultIcon").AddComponent<Animator> ();
		Game.LevelOverMsg = Prefab (msg, typeof (Animator), typeof (AudioSource));
		// The loop below runs after the fields set above. Each public Background field still null
		// gets an empty object named after it: a prefab for GameObject, a Sprite for Sprite and an
		// AudioClip otherwise. Show and the tests compare sprites with these by reference.
		Game.Clouds = Enumerable.Range (1, 3).Select (i => Prefab (new GameObject ("Cloud" + i))).ToArray ();
		// The other prefabs, sprites and sounds are blank placeholders
		foreach (FieldInfo f in typeof (Background).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (f.GetValue (Game) == null)
				f.SetValue (Game, f.FieldType == typeof (GameObject) ? Prefab (new GameObject (f.Name)) : f.FieldType == typeof (Sprite) ? new Sprite { name = f.Name } : new AudioClip { name = f.Name });
		new GameObject ("SoundVolume").AddComponent<SoundVolumeChanger> ();
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicVolumeChanger> ();
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Prefab (GameObject prefab, params Type[] parts)
	{
		foreach (Type part in parts)
			prefab.AddComponent (part);
		Engine.MakePrefab (prefab);
		return prefab;
	}

	public static void Wait (float seconds)
	{
		// The step count is rounded: 0.1 seconds runs 5 frames, and less than half a frame runs
		// none.
		for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
			Engine.Frame (FrameTime);
	}

	// Touches the world point for one frame: a touch on a phone, a mouse click in the editor
	public static void Tap (float x, float y)
	{
		// This inverts Camera.ScreenToWorldPoint. With size 5 on a 1920 by 1080 screen, world (1,
		// 2) becomes screen (1068, 756), which maps back to (1, 2). It needs the camera that Level
		// creates.
		float half = Screen.height / 2f, size = Camera.main.orthographicSize;
		Vector2 screen = new Vector2 (x / size * half + Screen.width / 2f, y / size * half + half);
		// A touch and a left click are both set, and Frame clears them at its end, so the tap
		// lasts exactly one frame.
		Input.touches = new[] { new Touch { position = screen, phase = TouchPhase.Began } };
		Input.mousePosition = screen;
		Input.mouseButtonDown = true;
		Engine.Frame (FrameTime);
	}

	// A power-up button's click, handled in the next frame
	public static void Press (Action click)
	{
		// The click runs outside a frame. The frame after it runs the scripts and then the
		// destroys that are due, so objects the click destroyed are gone when Press returns.
		click ();
		Engine.Frame (FrameTime);
	}

	static void Show ()
	{
		foreach (GameObject ballon in GameObject.FindGameObjectsWithTag ("Ballon"))
			Console.WriteLine (FormattableString.Invariant ($"ballon type {ballon.GetComponent<Ballon> ().BallonType} at {ballon.transform.position.x:0.00} {ballon.transform.position.y:0.00}"));
		Slider slider = GameObject.Find ("BallonSpawnSlider").GetComponent<Slider> ();
		// An icon that was removed from the scene gives null through ?. and is not listed. The
		// others count as broken when their sprite is the BrokenBallonSprite object.
		Console.WriteLine ($"{Label ("txtLevel")}, waves {slider.value} of {slider.maxValue}, broken icons: {string.Join (" ", Enumerable.Range (1, 5).Where (i => GameObject.Find ("BallonEscaped" + i)?.GetComponent<Image> ().sprite == Game.BrokenBallonSprite))}");
		Console.WriteLine ($"buttons: timer {Label ("btnTime")}, lightning {Label ("btnLightning")}, bomb {Label ("btnBomb")}");
		GameObject result = GameObject.Find ("levelresult");
		// levelresult exists only while the level-over message is shown. The result counts as lost
		// when its sprite is the LevelLostMsg object.
		if (result)
			Console.WriteLine ($"level over: {result.transform.parent.gameObject.GetComponentInChildren<Text> ().text}, {(result.GetComponent<Image> ().sprite == Game.LevelLostMsg ? "lost" : "won")}");
		int level = GameManager.CurrentLevel;
		Console.WriteLine ($"level gold {GameManager.CurrentGoldCount}, gold {GameManager.GoldCount}, escaped {GameManager.BallonsEscaped}, game over {GameManager.GameOver}, level status {GameManager.LevelStatus[level - 1]}, next {(level < GameManager.LevelStatus.Length ? GameManager.LevelStatus[level] : -1)}");
		Console.WriteLine ($"sound {AudioListener.volume}, music {GameObject.Find ("Music").GetComponent<AudioSource> ().volume}, vibrations {Handheld.vibrations}");
	}

	public static string Label (string name) => GameObject.Find (name).GetComponentInChildren<Text> ().text;
}
