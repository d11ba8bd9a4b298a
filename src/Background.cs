/*
 * Runs one level of a balloon-popping game. Start resets the shared GameManager state, derives
 * this level's difficulty and screen margins from CurrentLevel and the camera, then starts the
 * SpawnTheBallons coroutine and a repeating cloud spawner. Each frame Update runs CheckDefeated
 * and turns a new tap or click into a hit on the collider under it. The coroutine spawns the
 * normal waves, waits for the screen to clear, runs a shorter final burst, then records the result
 * and saves. The public power-up methods act on every balloon tagged "Ballon" but spare type 6.
 * The Defeated flag links them: CheckDefeated sets it, and Update and the coroutine stop on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Background: MonoBehaviour 
{
	public GameObject Ballon;
	public GameObject FinalWaveMsg;
	public GameObject LevelOverMsg;
	public GameObject[] Clouds;
	private Slider sld;
	public Sprite BrokenBallonSprite;
	public Sprite LevelLostMsg;
	public GameObject BigBang;
	public GameObject Lightning;
	AudioSource aud;
	public AudioClip LevelLostSound;
	public AudioClip BallonCreated;
	public AudioClip BallonEscapedSnd;
	public AudioClip BallonKilledSnd;
	public AudioClip EmptyClip;
	/// <summary>
	/// Set only by CheckDefeated. After that, Update returns at once and the coroutine ends at its
	/// next check.
	/// </summary>
	bool Defeated=false;
	/// <summary>
	/// Local copy of GameManager.BallonsEscaped. A difference means a balloon has escaped since the
	/// last frame.
	/// </summary>
	int BallonEscaped=0;
	float ScreenW;
	float LMargin;
	float RMargin;
	float CloudSpawnPosX;
	/// <summary>
	/// Waves or balloons since the last big wave, fast wave and curvy wave. SpawnABallonWave uses
	/// them to space out big waves and to force fast and curvy ones.
	/// </summary>
	int PrevWaveWithMaxBallons = 0;
	int PrevBallonWithMaxSpeed = 0;
	int PrevBallonWithCurvy = 0;
	float PosX;
	public GameObject Exp1;
	public GameObject Exp2;
	public GameObject CoinExp;
	public GameObject BrokenRedBallon;
	/// <summary>
	/// Modulus for the roll that makes a balloon special, giving about a 1 in N chance. It is set
	/// from the width of the special-type range.
	/// </summary>
	int SpecialBallonTypeFactor;
	RuntimePlatform platform = Application.platform;
	void Start()
	{
		aud = GetComponent<AudioSource>();
		BallonEscaped = 0;
		Defeated = false;
		PrevWaveWithMaxBallons = 0;
		PrevBallonWithMaxSpeed = 0;
		PrevBallonWithCurvy = 0;
		GameManager.CurrentGoldCount = 0;
		GameManager.GameOver = false;
		GameManager.TotalLevel = 60;
		GameManager.BallonKilled = false;
		GameManager.BallonsEscaped = 0;
		GameManager.WaveCount = 0;
		GameManager.SpecialBallonTypeLBound = 5;
		// Half the screen width in world units, as aspect ratio times orthographicSize. For
		// example, 1920x1080 with size 5 gives 8.89, so ScreenL/R is ±8.14, the margins are ±7.64
		// and clouds spawn at x 10.89.
		ScreenW = (Screen.width / 2.0f) / (Screen.height / 2.0f) * Camera.main.orthographicSize;
		GameManager.ScreenL = -ScreenW + 0.75f;
		GameManager.ScreenR = ScreenW - 0.75f;
		CloudSpawnPosX = ScreenW + 2.0f;
		LMargin = GameManager.ScreenL + 0.5f;
		RMargin = GameManager.ScreenR - 0.5f;
		// A level of 0 is treated as unset and started as level 1.
		if (GameManager.CurrentLevel == 0)
			GameManager.CurrentLevel = 1;
		// This must run before the slider and icon setup below, because it sets MaxWaves and
		// MaxBallonsAllowedToEscape.
		SetLevelParameters(GameManager.CurrentLevel);
		GameObject.Find("txtLevel").GetComponent<Text>().text = "Level " + GameManager.CurrentLevel.ToString();
		sld = GameObject.Find("BallonSpawnSlider").GetComponent<Slider>();
		sld.maxValue = GameManager.MaxWaves;
		sld.minValue = 0;
		sld.value = GameManager.WaveCount;
		// Removes the escape icons numbered above the allowance. With 3 allowed, icons 5 and 4 are
		// destroyed and 1–3 remain for CheckDefeated to mark.
		for (int i= 5; i > GameManager.MaxBallonsAllowedToEscape; i--)
		{
			Destroy(GameObject.Find("BallonEscaped" + i.ToString()));
		}
		// Two starting clouds with x ranges on the left and right of centre. The int Range(0, 3)
		// picks prefab 0, 1 or 2.
		Vector3 v = new Vector3(UnityEngine.Random.Range(-5.0f, -1.0f), UnityEngine.Random.Range(4.0f, 8.0f), 0.0f);
		Instantiate(Clouds[UnityEngine.Random.Range(0, 3)], v, Quaternion.identity);
		v = new Vector3(UnityEngine.Random.Range(-1.0f, 3.0f), UnityEngine.Random.Range(4.0f, 8.0f), 0.0f);
		Instantiate(Clouds[UnityEngine.Random.Range(0, 3)], v, Quaternion.identity);
		StartCoroutine(SpawnTheBallons());
		InvokeRepeating("SpawnClouds", 1.0f, 6.0f);
		GameManager.GameLoadedTimes++;
		GameObject.Find("btnTime").GetComponentInChildren<Text>().text = GameManager.TimerCount.ToString();
		GameObject.Find("btnLightning").GetComponentInChildren<Text>().text = GameManager.LightningCount.ToString();
		GameObject.Find("btnBomb").GetComponentInChildren<Text>().text = GameManager.BombCount.ToString();
	}
	void Update()
	{
		if (Defeated)
			return;
		CheckDefeated();
		// Input is read only on Android and iPhone (the first touch in its Began phase) and in the
		// Windows editor (left click). Other platforms get no input.
		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
		{ 
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
				checkTouch(Input.GetTouch(0).position);
		}
		else if (platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetMouseButtonDown(0))
				checkTouch(Input.mousePosition);
		}
	}
	void SpawnClouds()
	{
		// Range(1, 1000) returns 1–999, so roughly half of the 6-second ticks add a cloud just
		// past the right edge.
		if (UnityEngine.Random.Range(1, 1000) % 2 == 0)
		{
			Vector3 v = new Vector3(CloudSpawnPosX, UnityEngine.Random.Range(4.0f, 8.0f), 0.0f);
			Instantiate(Clouds[UnityEngine.Random.Range(0, 3)], v, Quaternion.identity);
		}
	}
	void checkTouch(Vector2 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		// Whatever collider lies at the touch point is handled as a balloon.
		Collider2D tempCollider = Physics2D.OverlapPoint(touchPos);
		if (tempCollider)
		{
			GameObject obj = tempCollider.transform.gameObject;
			Ballon ball = obj.GetComponent<Ballon>();
			ball.stopmoving = true;
			int balltype = ball.BallonType;
			// Disabling the collider stops a second tap from hitting the same balloon while it
			// pops. The animator state is type plus 9, so type 5 plays state 14.
			obj.GetComponent<PolygonCollider2D>().enabled = false;
			obj.GetComponent<Animator>().SetInteger("state", balltype + 9);
			// Type 5 gives 5 gold. Type 6 sets BallonKilled, which CheckDefeated turns into a
			// defeat. Type 8 leaves a new balloon of type 21 moving at speed 6 in direction -1.
			// Other types only explode.
			switch (balltype)
			{
				case 5:
					GameManager.CurrentGoldCount += 5;
					Destroy(Instantiate(CoinExp, obj.transform.position, Quaternion.identity), 2.0f);
					break;
				case 6:
					GameManager.BallonKilled = true;
					Instantiate(BrokenRedBallon, obj.transform.position, Quaternion.identity);
					break;
				case 8:
					GameObject br = Instantiate(Ballon, obj.transform.position, Quaternion.identity);
					br.GetComponent<Animator>().SetInteger("state", 21);
					br.GetComponent<Ballon>().SetParameters(21, 6.0f, -1.0f);
					break;
			}
			if (UnityEngine.Random.Range(1, 100) % 2 == 0)
				Destroy(Instantiate(Exp1, obj.transform.position, Quaternion.identity), 0.25f);
			else
				Destroy(Instantiate(Exp2, obj.transform.position, Quaternion.identity), 0.25f);
			// The delay leaves the 0.25 s explosion and the pop animation time to show.
			Destroy(obj, 0.3f);
		}
	}
	void SetLevelParameters(int Level)
	{
		// Difficulty comes from GameManager.CurrentLevel. For example, level 30 gives 40 waves, up
		// to 5 balloons per wave and spawn gaps of 0.797–1.71 s. The floors below cap the
		// intervals at 0.5 and 0.8 s.
		GameManager.MaxWaves = 10 + GameManager.CurrentLevel;
		if (GameManager.CurrentLevel < 2)
			GameManager.MaxBallonPerWave = 3;
		else  if (GameManager.CurrentLevel <= 5)
			GameManager.MaxBallonPerWave = 4;
		else
			GameManager.MaxBallonPerWave = 5;
		GameManager.MaxSpawnInterval = 2.0f - (GameManager.CurrentLevel - 1) * 0.01f;
		GameManager.MinSpawnInterval = 1.0f - (GameManager.CurrentLevel - 1) * 0.007f;
		if (GameManager.MinSpawnInterval < 0.5f)
			GameManager.MinSpawnInterval = 0.5f;
		if (GameManager.MaxSpawnInterval < 0.8f)
			GameManager.MaxSpawnInterval = 0.8f;
		// The int Range used with these bounds excludes the max. So a range one wide gives a
		// single type: level 3 makes only type 5, level 4 only 6, level 10 only 7.
		if (GameManager.CurrentLevel < 3)
		{
			GameManager.MinSpecialBallonType = 1;
			GameManager.MaxSpecialBallonType = 5;
		}
		else if (GameManager.CurrentLevel < 4)
		{
			GameManager.MinSpecialBallonType = 5;
			GameManager.MaxSpecialBallonType = 6;
		}
		else if (GameManager.CurrentLevel < 5)
		{
			GameManager.MinSpecialBallonType = 6;
			GameManager.MaxSpecialBallonType = 7;
		}
		else if (GameManager.CurrentLevel < 10)
		{
			GameManager.MinSpecialBallonType = 5;
			GameManager.MaxSpecialBallonType = 7;
		}
		else if (GameManager.CurrentLevel < 11)
		{
			GameManager.MinSpecialBallonType = 7;
			GameManager.MaxSpecialBallonType = 8;
		}
		else if (GameManager.CurrentLevel < 13)
		{
			GameManager.MinSpecialBallonType = 6;
			GameManager.MaxSpecialBallonType = 8;
		}
		else if (GameManager.CurrentLevel < 15)
		{
			GameManager.MinSpecialBallonType = 5;
			GameManager.MaxSpecialBallonType = 8;
		}
		else if (GameManager.CurrentLevel < 16)
		{
			GameManager.MinSpecialBallonType = 8;
			GameManager.MaxSpecialBallonType = 9;
		}
		else if (GameManager.CurrentLevel < 20)
		{
			GameManager.MinSpecialBallonType = 5;
			GameManager.MaxSpecialBallonType = 9;
		}
		else if (GameManager.CurrentLevel < 21)
		{
			GameManager.MinSpecialBallonType = 9;
			GameManager.MaxSpecialBallonType = 10;
		}
		else
		{
			GameManager.MinSpecialBallonType = 5;
			GameManager.MaxSpecialBallonType = 10;
		}
		GameManager.MaxBallonsAllowedToEscape = 3;
		GameManager.MinBallonSpeed = 3.5f;
		GameManager.AvgBallonSpeed = 6.0f;
		GameManager.MaxBallonSpeed = 10.0f;
		// The minimum number of waves between two waves that have more than 2 balloons.
		if (GameManager.CurrentLevel < 10)
			GameManager.IntervalBetween2MaxWave = 5;
		else if (GameManager.CurrentLevel<20)
			GameManager.IntervalBetween2MaxWave = 4;
		else
			GameManager.IntervalBetween2MaxWave = 3;
		// A narrow special range makes specials rarer. A width of 1 gives about 20%, 2 gives 25%,
		// and wider gives 33%.
		int diff = GameManager.MaxSpecialBallonType - GameManager.MinSpecialBallonType;
		if (diff == 1)
			SpecialBallonTypeFactor = 5;
		else if (diff == 2)
			SpecialBallonTypeFactor = 4;
		else
			SpecialBallonTypeFactor = 3;
	}
	void CheckDefeated()
	{
		// The count is raised elsewhere. On a change the code plays the sound, vibrates if
		// enabled, and swaps the icons to the broken sprite.
		if (BallonEscaped != GameManager.BallonsEscaped)
		{
			//Play Ballon Esacped Sound
			aud.PlayOneShot(BallonEscapedSnd);
			if (GameManager.Vibrate)
				Handheld.Vibrate();
			// Marks icons from the allowance downward, one per escape. With 3 allowed and 2
			// escaped, icons 3 and 2 break. The j > 0 test keeps it from reaching icon 0 when
			// escapes exceed the allowance.
			for (int i = GameManager.MaxBallonsAllowedToEscape - GameManager.BallonsEscaped, j = GameManager.MaxBallonsAllowedToEscape; j > i; j--)
			{
				if (j > 0)
					GameObject.Find("BallonEscaped" + j.ToString()).GetComponent<Image>().sprite = BrokenBallonSprite;
			}
			BallonEscaped = GameManager.BallonsEscaped;
		}
		// Either reaching the escape allowance or tapping a type 6 balloon ends the level as lost.
		if (GameManager.BallonsEscaped >= GameManager.MaxBallonsAllowedToEscape)
		{
			//Play level Lost Sound
			aud.PlayOneShot(LevelLostSound);
			Defeated = true;
		}
		if (GameManager.BallonKilled)
		{
			Defeated = true;
			aud.PlayOneShot(BallonKilledSnd);
			if (GameManager.Vibrate)
				Handheld.Vibrate();
		}
		// The game-over screen starts below the view at y -12, shows the lost sprite, removes the
		// next-level button and sets the result icon to state 2. This runs once, because Update
		// returns early afterward.
		if (Defeated)
		{
			GameManager.GameOver = true;
			Vector3 v = new Vector3(0.0f, -12.0f, 0.0f);
			Instantiate(LevelOverMsg, v, Quaternion.identity);
			GameObject.Find("levelresult").GetComponent<Image>().sprite = LevelLostMsg;
			Destroy(GameObject.Find("btnNextLevel"));
			GameObject.Find("LevelResultIcon").GetComponent<Animator>().SetInteger("state", 2);
		}
	}
	/// <summary>
	/// Uses one timer charge and drops every non-type-6 balloon on screen to speed 1. Balloons
	/// spawned later keep their own speed.
	/// </summary>
	public void ReduceSpeedOfBallons()
	{
		GameManager.TimerCount--;
		GameObject[] bal = GameObject.FindGameObjectsWithTag("Ballon");
		foreach (GameObject ball in bal)
		{
			Ballon br = ball.GetComponent<Ballon>();
			if (br.BallonType != 6)
				br.Speed = 1.0f;
		}
		GameObject.Find("btnTime").GetComponentInChildren<Text>().text = GameManager.TimerCount.ToString();
	}
	/// <summary>
	/// Uses one bomb and destroys every balloon on screen except type 6, so those stay up and can
	/// still be tapped.
	/// </summary>
	public void ExplodeBomb()
	{
		GameManager.BombCount--;
		Destroy(Instantiate(BigBang, new Vector3(0, 0, 0), Quaternion.identity), 2.0f);
		GameObject[] bal = GameObject.FindGameObjectsWithTag("Ballon");
		foreach (GameObject ball in bal)
		{
			Ballon br = ball.GetComponent<Ballon>();
			if (br.BallonType != 6)
			{
				Destroy(Instantiate(Exp1, ball.transform.position, Quaternion.identity), 0.25f);
				Destroy(ball);
			}
		}
		GameObject.Find("btnBomb").GetComponentInChildren<Text>().text = GameManager.BombCount.ToString();
	}
	/// <summary>
	/// Like the bomb, but it hits only balloons above y 0, the upper half of the view.
	/// </summary>
	public void ExplodeLightning()
	{
		GameManager.LightningCount--;
		Destroy(Instantiate(Lightning, new Vector3(0, 0, 0), Quaternion.identity), 2.0f);
		GameObject[] bal = GameObject.FindGameObjectsWithTag("Ballon");
		foreach (GameObject ball in bal)
		{
			Ballon br = ball.GetComponent<Ballon>();
			if (ball.transform.position.y > 0.0f)
			{
				if (br.BallonType != 6)
				{
					Destroy(Instantiate(Exp1, ball.transform.position, Quaternion.identity), 0.25f);
					Destroy(ball);
				}
			}
		}
		GameObject.Find("btnLightning").GetComponentInChildren<Text>().text = GameManager.LightningCount.ToString();
	}
	void SpawnABallon(Vector3 position, int BallonType, float Speed, float Direction)
	{
		GameObject br = Instantiate(Ballon, position, Quaternion.identity);
		// The same type drives both the animator state and the Ballon parameters.
		br.GetComponent<Animator>().SetInteger("state", BallonType);
		br.GetComponent<Ballon>().SetParameters(BallonType, Speed, Direction);
	}
	IEnumerator SpawnTheBallons()
	{
		// Normal phase, with MaxWaves waves spaced by random gaps in [MinSpawnInterval,
		// MaxSpawnInterval]. Defeated is checked after each wait, so no wave follows a defeat.
		for (int i = 1; i <= GameManager.MaxWaves; i++)
		{
			float t = UnityEngine.Random.Range(GameManager.MinSpawnInterval, GameManager.MaxSpawnInterval);
			yield return new WaitForSeconds(t);
			if (Defeated)
			{
				yield break;
			}
			aud.PlayOneShot(BallonCreated);
			// Above level 5, about one wave in four is a scripted pattern instead of a random
			// wave.
			if (GameManager.CurrentLevel > 5 && UnityEngine.Random.Range(1, 1000) % 4 == 0)
				SpawnSpecialBallonWaves();
			else
				SpawnABallonWave();
			GameManager.WaveCount++;
			sld.value = GameManager.WaveCount;
		}
		// Polls every 2 s until no balloon tagged "Ballon" remains, so stragglers can still escape
		// before the final burst.
		while (GameObject.FindGameObjectsWithTag("Ballon").GetLength(0) > 0)
		{
			Debug.Log("Waiting for ballons");
			yield return new WaitForSeconds(2.0f);
		}
		if (Defeated)
		{
			yield break;
		}
		Vector3 v = new Vector3(0.0f, -6.5f, 0.0f);
		Instantiate(FinalWaveMsg, v, Quaternion.identity);
		// Holds the final burst until every "Msg"-tagged object is gone.
		while (GameObject.FindGameObjectsWithTag("Msg").GetLength(0) > 0)
		{
			yield return new WaitForSeconds(2.0f);
		}
		// Half of MaxWaves, clamped to 5–25. The loop starts at 1, so it runs one wave fewer.
		// Level 1 (11 waves) gives 4 final waves and level 30 gives 19, with shorter gaps in [Min,
		// Min + 0.5] and never a scripted pattern.
		int finalwavecount = GameManager.MaxWaves / 2;
		if (finalwavecount < 5)
			finalwavecount = 5;
		if (finalwavecount > 25)
			finalwavecount = 25;
		for (int i = 1; i < finalwavecount; i++)
		{
			float t = UnityEngine.Random.Range(GameManager.MinSpawnInterval, GameManager.MinSpawnInterval + 0.5f);
			yield return new WaitForSeconds(t);
			if (Defeated)
			{
				yield break;
			}
			SpawnABallonWave();
		}
		while (GameObject.FindGameObjectsWithTag("Ballon").GetLength(0) > 0)
		{
			yield return new WaitForSeconds(2.0f);
		}
		if (Defeated)
		{
			yield break;
		}
		// Win path, reached only when the level ended without Defeated.
		GameManager.GameOver = true;
		v = new Vector3(0.0f, -12.0f, 0.0f);
		Instantiate(LevelOverMsg, v, Quaternion.identity);
		GetComponent<AudioSource>().Play();
		GameObject.Find("LevelResultIcon").GetComponent<Animator>().SetInteger("state", 1);
		// Keeps the better of the stored score and the escapes left. For example, 3 allowed with 1
		// escaped records 2.
		GameManager.LevelStatus[GameManager.CurrentLevel - 1] = Mathf.Max(GameManager.LevelStatus[GameManager.CurrentLevel - 1], GameManager.MaxBallonsAllowedToEscape - GameManager.BallonsEscaped);
		// Raises the next level's entry to 0 if it is below 0. This is skipped on the last level,
		// whose next index would be TotalLevel.
		if (GameManager.CurrentLevel != GameManager.TotalLevel && GameManager.LevelStatus[GameManager.CurrentLevel] < 0)
			GameManager.LevelStatus[GameManager.CurrentLevel] = 0;
		GameManager.SaveGameProgress();
	}
	void SpawnABallonWave()
	{
		// The int Range excludes the max, so with MaxBallonPerWave 5 the count is 1–4.
		int ballwave = UnityEngine.Random.Range(1, GameManager.MaxBallonPerWave);
		// A count over 2 stands only if at least IntervalBetween2MaxWave waves have passed since
		// the last big one. Otherwise it drops to 1 or 2.
		if (ballwave > 2)
		{
			if (PrevWaveWithMaxBallons < GameManager.IntervalBetween2MaxWave)
				ballwave = UnityEngine.Random.Range(1, 3);
			else
				PrevWaveWithMaxBallons = 0;
		}
		PrevWaveWithMaxBallons++;
		// Spacing is at least 2.25 and at most the margin width split by the count. With margins
		// ±7.64 and 3 balloons, that is up to 5.09.
		float distance = UnityEngine.Random.Range(2.25f, (RMargin - LMargin) / ballwave);
		float cdistance = (ballwave - 1) * distance;
		// The rightmost start x that still keeps the last balloon inside RMargin.
		float posrmargin = RMargin - cdistance;
		// About 9 waves in 10 pick a new start. Otherwise the previous PosX is reused if it still
		// fits.
		if (UnityEngine.Random.Range(1, 1000) % 10 != 0 || PosX > posrmargin)
			PosX = UnityEngine.Random.Range(LMargin, posrmargin);
		float speed = UnityEngine.Random.Range(GameManager.MinBallonSpeed, GameManager.AvgBallonSpeed);
		// Usually a speed in [Min, Avg]. About one wave in four, or after more than 5 waves
		// without one, uses the fast range [Avg, Max].
		if (UnityEngine.Random.Range(1, 1000) % 4 == 0 || PrevBallonWithMaxSpeed > 5)
		{
			speed = UnityEngine.Random.Range(GameManager.AvgBallonSpeed, GameManager.MaxBallonSpeed);
			PrevBallonWithMaxSpeed = 0;
		}
		PrevBallonWithMaxSpeed++;
		Vector3 v;
		float inc = 0.5f;
		// The direction value defaults to 0.5. About one wave in three, or after 6 plain waves, it
		// becomes 1.5–3 with a random sign.
		if (UnityEngine.Random.Range(1, 1000) % 3 == 0 || PrevBallonWithCurvy > 6)
		{
			inc = UnityEngine.Random.Range(1.5f, 3.0f);
			if (UnityEngine.Random.Range(1, 10) % 2 == 0)
				inc = -inc;
			PrevBallonWithCurvy = 0;
		}
		PrevBallonWithCurvy++;
		// About one single-balloon wave in twenty flies at top speed with direction ±3.
		if (UnityEngine.Random.Range(1, 1000) % 20 == 0 && ballwave == 1)
		{
			speed = GameManager.MaxBallonSpeed;
			inc = 3.0f;
			if (UnityEngine.Random.Range(1, 10) % 2 == 0)
				inc = -inc;
		}
		for (int i = 0; i < ballwave; i++)
		{
			// The base type is 1–4 for the current bound of 5. With about a
			// 1/SpecialBallonTypeFactor chance it is replaced by a type in [Min, Max).
			int BallonType = UnityEngine.Random.Range(1, GameManager.SpecialBallonTypeLBound);
			if (UnityEngine.Random.Range(1, 1000) % SpecialBallonTypeFactor == 0)
				BallonType = UnityEngine.Random.Range(GameManager.MinSpecialBallonType, GameManager.MaxSpecialBallonType);
			// About a third of the balloons start lower at -7.5, so a wave doesn't rise in a flat
			// line.
			if (UnityEngine.Random.Range(1, 1000) % 3 == 0)
				v = new Vector3(PosX + i * distance, -7.5f, 0.0f);
			else v = new Vector3(PosX + i * distance, -6.5f, 0.0f);
			SpawnABallon(v, BallonType, speed, inc);
		}
	}

	void SpawnSpecialBallonWaves()
	{
		// Picks one of ten fixed patterns. Most of them mix in type 6 balloons.
		int spid = UnityEngine.Random.Range(1, 11);
		int count = 0;
		switch (spid)
		{
			// Four balloons from the left margin, 3 units apart, alternating normal and type 6.
			case 1:
				SpawnABallon(new Vector3(LMargin, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(LMargin + 3.0f, -6.5f, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(LMargin + 6.0f, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(LMargin + 9.0f, -6.5f, 0.0f), 6, GameManager.MinBallonSpeed, 0.25f);
				break;
			case 2:
				// Four normal balloons leftward from the right margin, with two type 6 balloons
				// lower down between them.
				SpawnABallon(new Vector3(RMargin, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(RMargin - 3.0f, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(RMargin - 6.0f, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(RMargin - 9.0f, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(RMargin - 3.5f, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(RMargin - 7.0f, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed, 0.25f);
				break;
			case 3:
				// Two normal balloons drifting in opposite directions, with type 6 balloons below
				// them in the reverse directions.
				SpawnABallon(new Vector3(RMargin - 4, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, -2.0f);
				SpawnABallon(new Vector3(RMargin - 8, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 2.0f);
				SpawnABallon(new Vector3(RMargin - 4, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed,2.0f);
				SpawnABallon(new Vector3(RMargin - 8, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed, -2.0f);
				break;
			case 4:
				count = UnityEngine.Random.Range(2, 5);
				for (int i = 1; i < count; i++)
					SpawnABallon(new Vector3(0, -6.5f-(i-1)*3, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(0, -6.5f - count*3, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				break;
			case 5:
				count = UnityEngine.Random.Range(2, 5);
				for (int i = 1; i < count; i++)
					SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 3 * (-1 * (i % 2)));
				SpawnABallon(new Vector3(0, -6.5f - count * 3, 0.0f), 6, GameManager.AvgBallonSpeed, 3.0f);
				break;
			case 6:
				SpawnABallon(new Vector3(0, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(-4, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(4, -9.5f, 0.0f), 6, GameManager.MinBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(0, -12.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MinBallonSpeed, 0.25f);
				break;
			case 7:
				SpawnABallon(new Vector3(0, -6.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(4, -6.5f, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(0, -9.5f, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(4, -9.5f, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 0.25f);
				break;
			case 8:
				// A fast column that alternates type 6 (odd i) and normal (even i). A count of 2
				// yields a single type 6 balloon.
				count = UnityEngine.Random.Range(2, 5);
				for (int i = 1; i < count; i = i + 1)
				{
					if (i % 2 == 0)
						SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MaxBallonSpeed, 0.25f);
					else
						SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), 6, GameManager.MaxBallonSpeed, 0.25f);
				}
				break;
			case 9:
				// The same column as case 8, but odd rows move in direction -3 and even rows in
				// direction 0.
				count = UnityEngine.Random.Range(2, 5);
				for (int i = 1; i < count; i = i + 1)
				{
					if (i % 2 == 0)
						SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.MaxBallonSpeed, 3 * (-1 * (i % 2)));
					else
						SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), 6, GameManager.MaxBallonSpeed, 3 * (-1 * (i % 2)));
				}
				break;
			case 10:
				//ButterFly
				count = UnityEngine.Random.Range(2, 4);
				// One or two normal balloons in the centre column, then two type 6 balloons at x
				// ±4 below them.
				for (int i = 1; i < count; i = i + 1)
					SpawnABallon(new Vector3(0, -6.5f - (i - 1) * 3, 0.0f), UnityEngine.Random.Range(1, 5), GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(4, -6.5f - count * 3, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				SpawnABallon(new Vector3(-4, -6.5f - count * 3, 0.0f), 6, GameManager.AvgBallonSpeed, 0.25f);
				break;
		}
	}
}
