/*
 * Enables the attached AudioSource at Start only if sound is on.
 */
using UnityEngine;

public class AudioControl2 : MonoBehaviour {
    void Start () {
		GetComponent<AudioSource>().enabled= SingleMono<GameManager>.Instance.saveData.VoiceOn;
	}
}
