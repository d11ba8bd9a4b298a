/*
 * Sets this object's music volume from GameManager.MusicVolume, independent of the global listener
 * volume.
 */
using UnityEngine;

public class MusicVolumeChanger : MonoBehaviour {

	void Start () {
		GetComponent<AudioSource> ().ignoreListenerVolume = true;
		GetComponent<AudioSource> ().volume = GameManager.MusicVolume;
	}

}
