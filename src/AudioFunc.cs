/*
 * VoiceOn and VoiceOff store the sound setting and save it. At Start the matching inspector event
 * runs once, so the UI shows the stored state.
 */
using UnityEngine;
using UnityEngine.Events;

public class AudioFunc : MonoBehaviour {
    [SerializeField]private UnityEvent VoiceOn_;
    [SerializeField]private UnityEvent VoiceOff_;

    public void VoiceOn() {
        SingleMono<GameManager>.Instance.saveData.VoiceOn = true;
        SingleMono<GameManager>.Instance.Save();
    }

    public void VoiceOff() {
        SingleMono<GameManager>.Instance.saveData.VoiceOn = false;
        SingleMono<GameManager>.Instance.Save();
    }

    void Start () {
        if (SingleMono<GameManager>.Instance.saveData.VoiceOn) {
            VoiceOn_.Invoke();
        }
        else {
            VoiceOff_.Invoke();
        }
    }
}
