using UnityEngine;

public class SoundVolumeChanger : MonoBehaviour {

	void Start () {
		// Scales every source that does not ignore the listener volume.
		AudioListener.volume = GameManager.SoundVolume;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
