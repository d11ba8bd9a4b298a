/*
 * Keeps the game's progress, its settings and the current level's state in static fields, which
 * Engine.Clear leaves alone, so they carry over from scene to scene. SaveGameProgress writes the
 * lasting part to GameFilePath in binary, and ReadGameProgress must read it back in exactly the
 * same order and sizes.
 */
using System;
using System.IO;

// Shared state of the game, kept between scenes
public static class GameManager
{
	// Progress: -1 locked, else the most lives left in a win of the level
	public static int[] LevelStatus = new int[60];
	public static int TimerCount, LightningCount, BombCount, GoldCount;
	public static float MusicVolume, SoundVolume;
	public static bool Vibrate;
	public static DateTime CurDate, FirstDate, PrevDate;
	public static int GoldDay;
	public static string GameFilePath;

	// The level being played
	public static int CurrentLevel, TotalLevel, CurrentGoldCount, GameLoadedTimes;
	public static bool GameOver, BallonKilled;
	public static int BallonsEscaped, WaveCount, MaxWaves, MaxBallonsAllowedToEscape, MaxBallonPerWave, IntervalBetween2MaxWave;
	public static int SpecialBallonTypeLBound, MinSpecialBallonType, MaxSpecialBallonType;
	public static float MinSpawnInterval, MaxSpawnInterval, MinBallonSpeed, AvgBallonSpeed, MaxBallonSpeed;
	public static float ScreenL, ScreenR;

	public static void SaveGameProgress ()
	{
		// File.Create replaces any old file. The layout is 60 Int32 levels, 4 Int32 counts, 2
		// Single volumes, a Boolean and 2 Int64 dates, 281 bytes in all.
		using (BinaryWriter w = new BinaryWriter (File.Create (GameFilePath)))
		{
			foreach (int status in LevelStatus)
				w.Write (status);
			w.Write (TimerCount); w.Write (LightningCount); w.Write (BombCount); w.Write (GoldCount);
			w.Write (MusicVolume); w.Write (SoundVolume); w.Write (Vibrate);
			// CurDate and GoldDay are not stored.
			w.Write (FirstDate.ToBinary ()); w.Write (PrevDate.ToBinary ());
		}
	}

	public static void ReadGameProgress ()
	{
		using (BinaryReader r = new BinaryReader (File.OpenRead (GameFilePath)))
		{
			for (int i = 0; i < LevelStatus.Length; i++)
				LevelStatus[i] = r.ReadInt32 ();
			TimerCount = r.ReadInt32 (); LightningCount = r.ReadInt32 (); BombCount = r.ReadInt32 (); GoldCount = r.ReadInt32 ();
			MusicVolume = r.ReadSingle (); SoundVolume = r.ReadSingle (); Vibrate = r.ReadBoolean ();
			FirstDate = DateTime.FromBinary (r.ReadInt64 ()); PrevDate = DateTime.FromBinary (r.ReadInt64 ());
		}
	}
}
