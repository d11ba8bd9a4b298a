using UnityEngine;

public class FinalWaveMsg : MonoBehaviour {

	void Update () {
		// Move up the message, and remove it once past the top of the view
		transform.Translate (Vector3.up * 10 * Time.deltaTime);
		if (transform.position.y > Camera.main.orthographicSize)
			Destroy (gameObject);
	}
}
