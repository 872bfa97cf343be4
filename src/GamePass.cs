/*
 * Ends the level when an object tagged Noodle touches this one, by trigger or collision. It passes
 * or fails the level through LevelManager, depending on triggerNoodleThen.
 */
using UnityEngine;

public class GamePass : MonoBehaviour {
    public enum TriggerNoodleThen {
        Pass,

        /// <summary> 未使用 </summary>
        Fail
    }

    public TriggerNoodleThen triggerNoodleThen;

    private bool triggerFinish;

    private void OnTriggerEnter2D(Collider2D collision) {
        Check(collision.tag);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        Check(collision.gameObject.tag);
    }

    private void Check(string tag) {
        if (tag != "Noodle") {
            return;
        }

        if (triggerFinish) {
            return;
        }
        // Set before the call, so a second contact, such as a trigger and a collision from the
        // same hit, can't report the level twice.
        triggerFinish = true;

        switch (triggerNoodleThen) {
            case TriggerNoodleThen.Pass:
                print("GameFinish");
                SingleMono<LevelManager>.Instance.LevelPass();
                break;

            case TriggerNoodleThen.Fail:
                print("GameFail");
                SingleMono<LevelManager>.Instance.LevelFail();
                break;
        }
    }
}
