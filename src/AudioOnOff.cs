using UnityEngine;

/// <summary>
/// Plays this object's audio on start only when sound is enabled.
/// </summary>
public class AudioOnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Constants.isSoundOn ()) {
			audio.Play();
		}
	}

}
