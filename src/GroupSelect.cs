/*
 * At Start, enables one of targets at random and disables the rest; an empty array does nothing.
 */
using UnityEngine;

public class GroupSelect : MonoBehaviour {
    public Behaviour [] targets;

    void Start() {
        int Rand = Random.Range(0, targets.Length);

        for (int i = 0; i < targets.Length; i++) {
            if (i==Rand) {
                targets[i].enabled = true;
            }
            else {
                targets[i].enabled = false;
            }
        }
    }
}
