using UnityEngine;

public class Ballon : MonoBehaviour {

	public bool stopmoving;
	public int BallonType;
	public float Speed;
	private float direction;

	// Set by Background when it spawns the balloon
	public void SetParameters (int type, float speed, float direction) {
		BallonType = type;
		Speed = speed;
		this.direction = direction;
	}

	void Update () {
		if (stopmoving)
			return;
		// Rise and drift sideways, turning back at the screen edges
		transform.Translate (new Vector3 (direction, Speed, 0) * Time.deltaTime);
		if ((transform.position.x < GameManager.ScreenL && direction < 0) || (transform.position.x > GameManager.ScreenR && direction > 0))
			direction = -direction;
		// Past the top of the view: escaped, unless red or the level is over
		if (transform.position.y > Camera.main.orthographicSize) {
			if (BallonType != 6 && !GameManager.GameOver)
				GameManager.BallonsEscaped++;
			Destroy (gameObject);
		}
	}
}
