/*
 * One reward card. SetData fills its texts and hides the ad badge when no video is needed, and
 * Trun flips the card between its face children and its back child. GetReward passes ProcessReward
 * to GameManager.Reward. When a video is needed, ProcessReward waits frame by frame for its
 * result, and only then adds money, unlocks random skins and saves.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AdsRewardGrid : MonoBehaviour {
    public Image AdsIcon;
    public Text textMoney;
    public Text textNoodleSkinCount;
    public Text textWanSkinCount;

    [Space(10)]public Transform Bac;

    AdsRewardX.Reward rewardData;
    bool adsNeed;

    public void SetData(AdsRewardX.Reward rewardData_) {
        rewardData = rewardData_;
        // Copied here because AdsRewardX shares one Reward entry between cards and may reroll its
        // adsNeed after this call.
        adsNeed = rewardData_.adsNeed;

        if (textMoney) {
            textMoney.text = rewardData_.Money.ToString();
        }

        // A count of 0 or 1 leaves the existing text unchanged.
        if (textNoodleSkinCount && rewardData_.noodleSkinCount > 1) {
            textNoodleSkinCount.text = rewardData_.noodleSkinCount.ToString();
        }

        if (textWanSkinCount && rewardData_.WanSkinCount > 1) {
            textWanSkinCount.text = rewardData_.WanSkinCount.ToString();
        }

        if (!rewardData_.adsNeed) {
            AdsIcon.enabled = false;
        }
    }

    public void Trun(bool ToBack) {
        for (int i = 0; i < transform.childCount; i++) {
            var t = transform.GetChild(i);

            // With ToBack false every child except Bac is shown; with ToBack true only Bac is
            // shown.
            if (i != Bac.GetSiblingIndex()) {
                t.gameObject.SetActive(!ToBack);
            }
            else {
                t.gameObject.SetActive(ToBack);
            }
        }
    }

    public void GetReward() {
        GameManager.Instance.Reward(ProcessReward());
    }

    IEnumerator ProcessReward() {
        bool giveReward = true;

        if (adsNeed) {
            giveReward = false;
            if (TJSDKBase.Instance.IsIncentReady()) {
                // Stays null until the video callback runs, so the loop below yields one frame at
                // a time until then.
                bool? finish = null;
                TJSDKBase.Instance.ShowIncent((bool b) => {
                    if (b) {
                        finish = true;
                    }
                    else {
                        finish = false;
                    }
                }
                );

                while (finish == null) {
                    yield return null;
                }

                if (finish == true) {
                    giveReward = true;
                }
            }
        }

        if (!giveReward) {
            yield break;
        }


        SingleMono<GameManager>.Instance.saveData.Money += rewardData.Money;
        for (int i = 0; i < rewardData.noodleSkinCount; i++) {
            SingleMono<GameManager>.Instance.UnLockSkinRandom_Noodle();
        }
        for (int i = 0; i < rewardData.WanSkinCount; i++) {
            SingleMono<GameManager>.Instance.UnLockSkinRandom_Wan();
        }
        // When no video is needed, the reward is given and saved without waiting.
        SingleMono<GameManager>.Instance.Save();
    }
}
