/*
 * Grants 500 coins for an incentive video, then hides its own button for cdTime real-time seconds.
 * In Game mode the button turns itself off at Start. In Game_Development the coins are added at
 * once. Otherwise they are added only in the video callback, and only when the result is true.
 */
using System.Collections;
using System.Collections.Generic;

using BelviNia.EvviTec.Ads;
using UnityEngine;

public class AdsHelpFunc : MonoBehaviour {
    public float cdTime;

    void Start() {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game) {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// In Game_Development mode the coins are granted at once, with no video.
    /// </summary>
    public void GotMoneyByAds() {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game_Development) {
            SingleMono<GameManager>.Instance.saveData.Money += 500;
            SingleMono<GameManager>.Instance.Save();
            // The cooldown runs on GameManager because cdProcess deactivates this object, and that
            // would stop a coroutine started on it.
            SingleMono<GameManager>.Instance.StartCoroutine(cdProcess());
            return;
        }

        if (TJSDKBase.Instance.IsIncentReady()) {
            TJSDKBase.Instance.ShowIncent((bool b) => {
                Debug.LogError("视频结果:" + b);

                if (b) {
                    SingleMono<GameManager>.Instance.saveData.Money += 500;
                    SingleMono<GameManager>.Instance.Save();
                    SingleMono<GameManager>.Instance.StartCoroutine(cdProcess());
                }
            });
        }
    }

    IEnumerator cdProcess() {
        // A cdTime of 0 skips the cooldown, so the button stays visible.
        if (cdTime == 0) {
            yield break;
        }

        gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(cdTime);
        gameObject.SetActive(true);
    }
}
