/*
 * Mutes the attached AudioSource whenever the sound setting is turned off.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {
	void Start () {
        GameManager.Instance.saveData.VoiceSetChange += (bool state)=>GetComponent<AudioSource>().mute=!state;
    }
}
