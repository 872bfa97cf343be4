/*
 * Lets UI events play GameManager's click sound through an instance method.
 */
using UnityEngine;

public class AudioControl3 : MonoBehaviour {
    public void ClickAudioPlay() {
        GameManager.Instance.ClickAudioPlay();
    }
}
