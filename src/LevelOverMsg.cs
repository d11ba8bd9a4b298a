using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelOverMsg : MonoBehaviour {

	private bool stopupdate;
	private Text txtBox;
	public AudioClip Coin;

	void Start () {
		txtBox = GetComponentInChildren<Text> ();
		txtBox.text = "0";
	}
	
	void Update () {
	
		// Stops the rise and keeps the coroutine from starting twice.
		if (stopupdate)
			return;

		// check if end point has reached
		if (transform.position.y > 3) {
			// Stop anmiator
			GetComponent<Animator>().enabled = false;
			// Set update flag
			stopupdate = true;
			// Reset rotation
			transform.rotation = Quaternion.identity;
			// countgold
			StartCoroutine(CountGold());
		} else {
			// Move up balloon
			transform.Translate(Vector3.up * 10 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Counts up the level gold in ten ticks, then the bonus in three, and only then adds both to
	/// GoldCount. The last tick of each count shows the exact amount.
	/// </summary>
	IEnumerator CountGold() {
		// Get auido source
		AudioSource aud = GetComponent<AudioSource> ();
		// Calculate number of steps
		int Steps = GameManager.CurrentGoldCount / 10;
		int CurrentGold = 0;
		// With zero level gold the first count-up is skipped entirely.
		if (GameManager.CurrentGoldCount > 0) {
			for (int i = 0; i < 10; i++) {
				// Increament current gold
				CurrentGold += Steps;
				if (i == 9) CurrentGold = GameManager.CurrentGoldCount;
				// Play coin sound
				aud.PlayOneShot (Coin);
				yield return new WaitForSeconds (0.1f);
				// Write in the text
				txtBox.text = GameManager.GoldCount.ToString () + " + " + CurrentGold.ToString () + " + 0";
			}
		}

		// Find extra gold
		int ExtGold = Mathf.Max (GameManager.MaxBallonsAllowedToEscape - GameManager.BallonsEscaped, 0);
		// Update gold var
		ExtGold = ExtGold * 5 * ExtGold;
		// Count extra gold
		Steps = ExtGold / 3;
		CurrentGold = 0;
		string s = GameManager.GoldCount.ToString () + " + " + GameManager.CurrentGoldCount.ToString () + " + ";
		for (int i = 0; i < 3; i++) {
			// Increament current gold
			CurrentGold += Steps;
			if (i == 2) CurrentGold = ExtGold;
			// Play coin sound
			aud.PlayOneShot (Coin);
			yield return new WaitForSeconds (0.1f);
			// Write in the text
			txtBox.text = s + CurrentGold.ToString ();
		}
				
		// Update gold count
		GameManager.GoldCount += (GameManager.CurrentGoldCount + ExtGold);
		yield return new WaitForSeconds (0.3f);
		aud.PlayOneShot (Coin);
		txtBox.text = GameManager.GoldCount.ToString ();
	}
}
