/*
 * xUnit tests that play levels through the console host's Program calls and Engine.Frame, then
 * check GameManager's statics, objects found by name or tag, the volumes and the vibration count.
 * Each test gets a new instance, whose constructor points persistentDataPath at a fresh temporary
 * folder and runs the splash, so no earlier save is found there. GameManager, Engine, Input and
 * Time are all static, so the assembly attribute makes the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the console host does, with its own data folder
public class GameTests
{
	public GameTests ()
	{
		Application.platform = RuntimePlatform.Android;
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		Program.Splash ();
	}

	/// <summary>
	/// One frame after building runs every script's Start and first Update, so the level's labels
	/// are set before a test reads them.
	/// </summary>
	static void Play (int level)
	{
		Program.Level (level);
		Engine.Frame (0.02f);
	}

	// A balloon made as Background spawns one
	static Ballon Spawn (int type, float x, float y)
	{
		// Speed 10 upward and no sideways drift give 0.2 units per 0.02-second frame, so a balloon
		// started at y 4.9 is past the top (5) after the first frame.
		Ballon ballon = UnityEngine.Object.Instantiate (Program.Game.Ballon, new Vector3 (x, y, 0), Quaternion.identity).GetComponent<Ballon> ();
		ballon.SetParameters (type, 10, 0);
		return ballon;
	}

	static List<Ballon> Ballons () => GameObject.FindGameObjectsWithTag ("Ballon").Select (b => b.GetComponent<Ballon> ()).ToList ();

	static float Y (Ballon ballon) => ballon.transform.position.y;

	static Sprite Result () => GameObject.Find ("levelresult").GetComponent<Image> ().sprite;

	static int Broken () => Enumerable.Range (1, 3).Count (i => GameObject.Find ("BallonEscaped" + i).GetComponent<Image> ().sprite == Program.Game.BrokenBallonSprite);

	[Fact]
	public void StartUpSavesDefaultsFirstThenReadsSavedProgress ()
	{
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Assert.Equal (1, GameManager.GoldDay);
		Assert.True (File.Exists (GameManager.GameFilePath));
		GameManager.GoldCount = 40;
		GameManager.BombCount = 1;
		GameManager.LevelStatus[1] = 2;
		GameManager.MusicVolume = 0.2f;
		GameManager.Vibrate = false;
		// TimerCount is not changed here, so its default 3 must also come back after the save.
		GameManager.SaveGameProgress ();
		Program.Splash ();
		Assert.Equal ((40, 1, 3, 2, 0.2f, false), (GameManager.GoldCount, GameManager.BombCount, GameManager.TimerCount, GameManager.LevelStatus[1], GameManager.MusicVolume, GameManager.Vibrate));
	}

	[Theory]
	[InlineData (3, 1, 3)] // played yesterday: the days since the first date
	[InlineData (3, 2, 1)] // a skipped day starts again
	[InlineData (3, 0, 0)] // a second start on the same day
	[InlineData (9, 1, 5)] // the cap
	public void RewardDay (int firstDaysAgo, int prevDaysAgo, int day)
	{
		GameManager.FirstDate = DateTime.Now.AddDays (-firstDaysAgo).AddHours (-1);
		GameManager.PrevDate = DateTime.Now.AddDays (-prevDaysAgo).AddHours (-1);
		GameManager.SaveGameProgress ();
		Program.Splash ();
		Assert.Equal (day, GameManager.GoldDay);
	}

	[Fact]
	public void LevelSetUpFollowsTheLevelNumber ()
	{
		GameManager.BombCount = 1;
		Play (5);
		Assert.Equal ("Level 5", Program.Label ("txtLevel"));
		// Level 5 shows 15 waves and keeps only escape icons 1 to 3. BombCount 1, set before the
		// level, shows on its button, and the other two buttons show the default 3.
		Assert.Equal (15, GameObject.Find ("BallonSpawnSlider").GetComponent<Slider> ().maxValue);
		Assert.True (GameObject.Find ("BallonEscaped3"));
		Assert.Null (GameObject.Find ("BallonEscaped4"));
		Assert.Null (GameObject.Find ("BallonEscaped5"));
		Assert.Equal ("3 3 1", $"{Program.Label ("btnTime")} {Program.Label ("btnLightning")} {Program.Label ("btnBomb")}");
		Play (0);
		Assert.Equal ("Level 1", Program.Label ("txtLevel"));
		Assert.Equal (11, GameObject.Find ("BallonSpawnSlider").GetComponent<Slider> ().maxValue);
	}

	[Theory]
	[InlineData (RuntimePlatform.Android)]
	[InlineData (RuntimePlatform.WindowsEditor)]
	public void TouchOrClickPopsTheBallonUnderIt (RuntimePlatform platform)
	{
		Application.platform = platform;
		Play (1);
		Ballon gold = Spawn (5, 0, 0);
		// World (0, 0) is the screen centre, (960, 540), which maps back to the balloon's spot on
		// either platform.
		Program.Tap (0, 0);
		Assert.Equal (5, GameManager.CurrentGoldCount);
		Program.Wait (0.4f);
		Assert.False (gold);
	}

	[Fact]
	public void SplitBallonLeavesAnotherAndRedOneLosesTheLevel ()
	{
		Play (1);
		Spawn (8, 0, 0);
		Program.Tap (0, 0);
		Assert.Contains (Ballons (), b => b.BallonType == 21);
		Spawn (6, -4, 2);
		// The red balloon is placed about 4.5 units from the first tap's point, beyond
		// OverlapPoint's hit radius of 1.
		Program.Tap (-4, 2);
		Engine.Frame (0.02f);
		Assert.True (GameManager.GameOver);
		Assert.Same (Program.Game.LevelLostMsg, Result ());
		Assert.Null (GameObject.Find ("btnNextLevel"));
	}

	[Fact]
	public void EscapesBreakIconsVibrateAndTheThirdLosesTheLevel ()
	{
		Play (1);
		GameManager.Vibrate = true;
		int vibrations = Handheld.vibrations;
		// The red balloon escapes without counting, so only the type 1 balloon breaks an icon and,
		// with Vibrate on, vibrates once.
		Spawn (6, 0, 4.9f);
		Spawn (1, 2, 4.9f);
		Program.Wait (0.1f);
		Assert.Equal ((1, 1, vibrations + 1), (GameManager.BallonsEscaped, Broken (), Handheld.vibrations));
		GameManager.Vibrate = false;
		Spawn (1, 0, 4.9f);
		Program.Wait (0.1f);
		Assert.Equal ((2, vibrations + 1, false), (Broken (), Handheld.vibrations, GameManager.GameOver));
		Spawn (1, 0, 4.9f);
		Program.Wait (0.1f);
		Assert.True (GameManager.GameOver);
		Assert.Same (Program.Game.LevelLostMsg, Result ());
	}

	[Fact]
	public void PowerUpsSpareTheRedBallon ()
	{
		Play (1);
		Ballon red = Spawn (6, 0, 2);
		Ballon high = Spawn (1, -3, 2);
		Ballon low = Spawn (2, 3, -3);
		Program.Press (Program.Game.ReduceSpeedOfBallons);
		// The timer slows every balloon but the red one from 10 to 1. Lightning then removes the
		// one at y 2 but not the one at y -3, and the bomb removes that one too. Each use takes
		// one from the default 3.
		Assert.Equal ((10f, 1f, 1f), (red.Speed, high.Speed, low.Speed));
		Program.Press (Program.Game.ExplodeLightning);
		Assert.True (red && low && !high);
		Program.Press (Program.Game.ExplodeBomb);
		Assert.True (red && !low);
		Assert.Equal ((2, 2, 2), (GameManager.TimerCount, GameManager.LightningCount, GameManager.BombCount));
		Assert.Equal ("2 2 2", $"{Program.Label ("btnTime")} {Program.Label ("btnLightning")} {Program.Label ("btnBomb")}");
	}

	// Pops the highest balloon each frame until the level is won, through all the waves and the final ones
	static void Win ()
	{
		bool msgSeen = false, msgGone = false, finalWaves = false;
		// The loop runs at most 6000 frames, 120 seconds of game time, and each tap counts as one
		// frame. msgSeen and msgGone track the Msg-tagged message appearing and leaving, and
		// finalWaves needs a balloon to pop after that.
		for (int i = 0; i < 6000 && !GameManager.GameOver; i++)
		{
			bool msg = GameObject.FindGameObjectsWithTag ("Msg").Length > 0;
			msgGone |= msgSeen && !msg;
			msgSeen |= msg;
			// Skips balloons with a disabled collider, which OverlapPoint would not hit, and
			// balloons at or below y -5.
			Ballon top = Ballons ().Where (b => b.GetComponent<PolygonCollider2D> ().enabled && Y (b) > -5).OrderBy (Y).LastOrDefault ();
			finalWaves |= msgGone && top;
			if (top)
				Program.Tap (top.transform.position.x, Y (top));
			else
				Engine.Frame (0.02f);
		}
		Assert.True (msgSeen && msgGone && finalWaves && GameManager.GameOver);
		Assert.NotSame (Program.Game.LevelLostMsg, Result ());
		Slider slider = GameObject.Find ("BallonSpawnSlider").GetComponent<Slider> ();
		Assert.Equal (slider.maxValue, slider.value);
	}

	[Fact]
	public void PoppingEveryBallonWinsTheLevel ()
	{
		Play (1);
		Win ();
		// A win with no escapes stores 3 for level 1 and turns level 2 from locked to 0.
		Assert.Equal ((3, 0), (GameManager.LevelStatus[0], GameManager.LevelStatus[1]));
		// A replay won with an escape keeps the better result
		Play (1);
		Spawn (1, 0, 4.9f);
		Program.Wait (0.1f);
		Win ();
		Assert.Equal ((3, 0, 1), (GameManager.LevelStatus[0], GameManager.LevelStatus[1], GameManager.BallonsEscaped));
		// Overwritten with -1, so only reading the save file can bring back 3 and 0, which shows
		// that the win was saved.
		GameManager.LevelStatus[0] = GameManager.LevelStatus[1] = -1;
		GameManager.ReadGameProgress ();
		Assert.Equal ((3, 0), (GameManager.LevelStatus[0], GameManager.LevelStatus[1]));
	}

	[Fact]
	public void WavesSpawnInsideTheScreenEdges ()
	{
		Play (1);
		// A wave each frame, bombed before any escapes
		GameManager.MaxWaves = 300;
		GameManager.MinSpawnInterval = GameManager.MaxSpawnInterval = 0;
		float right = GameManager.ScreenL;
		for (int i = 1; i < 300; i++)
		{
			if (i % 40 == 0)
				Program.Press (Program.Game.ExplodeBomb);
			else
				Engine.Frame (0.02f);
			right = Ballons ().Select (b => b.transform.position.x).Append (right).Max ();
		}
		// A balloon drifting right turns back a frame's move past ScreenR
		Assert.InRange (right, 0, GameManager.ScreenR + 0.1f);
	}

	// The level-over message's text and GoldCount, frame by frame
	static List<(string text, int gold)> CountGold ()
	{
		// 200 frames, 4 seconds of game time; only the frames that show the level-over message are
		// kept.
		List<(string, int)> frames = new List<(string, int)> ();
		for (int i = 0; i < 200; i++)
		{
			Engine.Frame (0.02f);
			GameObject result = GameObject.Find ("levelresult");
			if (result)
				frames.Add ((result.transform.parent.gameObject.GetComponentInChildren<Text> ().text, GameManager.GoldCount));
		}
		return frames;
	}

	[Fact]
	public void LevelOverCountShowsTheExactGoldBeforeAddingIt ()
	{
		Play (1);
		int start = GameManager.GoldCount;
		GameManager.CurrentGoldCount = 25;
		GameManager.BallonsEscaped = 1;
		GameManager.BallonKilled = true;
		var frames = CountGold ();
		// With 25 level gold and one escape, the count runs from "start + 25 + 0" to "start + 25 +
		// 20" while GoldCount stays put, and only then shows and adds the total, start + 45.
		int lastTick = frames.FindIndex (f => f.text == $"{start} + 25 + 20");
		Assert.Contains (frames, f => f.text == $"{start} + 25 + 0");
		Assert.True (lastTick >= 0 && frames.Take (lastTick).All (f => f.gold == start));
		Assert.Equal (($"{start + 45}", start + 45), frames.Last ());
		// No level gold: the bonus count alone
		Play (1);
		GameManager.BallonKilled = true;
		frames = CountGold ();
		// With no level gold the count never shows a "+ 0 + 0" line, and GoldCount still rises by
		// another 45.
		Assert.DoesNotContain (frames, f => f.text == $"{start + 45} + 0 + 0");
		Assert.Equal (($"{start + 90}", start + 90), frames.Last ());
	}

	[Fact]
	public void VolumesFollowTheSettings ()
	{
		GameManager.SoundVolume = 0.3f;
		GameManager.MusicVolume = 0.6f;
		Play (1);
		AudioSource music = GameObject.Find ("Music").GetComponent<AudioSource> ();
		// ignoreListenerVolume keeps the sound setting, which goes to AudioListener.volume, from
		// also scaling the music.
		Assert.Equal ((0.3f, 0.6f, true), (AudioListener.volume, music.volume, music.ignoreListenerVolume));
	}
}
