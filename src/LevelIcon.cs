/*
 * Switches a level button between its finished and current looks by toggling three object groups.
 * OnFinish shows only FinishOn, OnCur shows only Cur, and both hide FinishOff.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour {
    public GameObject [] FinishOn;
    public GameObject [] FinishOff;
    public GameObject [] Cur;

    public void OnFinish() {
        foreach (var a in FinishOn) {
            a.SetActive(true);
        }

        foreach (var a in FinishOff) {
            a.SetActive(false);
        }

        foreach (var a in Cur) {
            a.SetActive(false);
        }
    }

    public void OnCur() {
        foreach (var a in FinishOn) {
            a.SetActive(false);
        }

        foreach (var a in FinishOff) {
            a.SetActive(false);
        }

        foreach (var a in Cur) {
            a.SetActive(true);
        }

    }
}
