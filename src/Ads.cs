/*
 * Shows one ad icon in the GameMenu scene and hides it in every other scene. Start sets up the SDK
 * and subscribes to scene loads, so each later load goes to Show or Close. Close hides the image
 * and asks TJMain to refresh the icon data, and Click opens the URL of the item kept by the last
 * successful Show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using BelviNia.EvviTec.TJMiniAd;
using BelviNia.EvviTec.Ads;

public class Ads : SingleMonoDontDestroyOnLoad<Ads> {
    public Image icon;

    TJDataItem iconDataItem;

    // Use this for initialization
    void Start () {
        TJSDKBase.Instance.Setup();

        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game ||
                TJSDKBase.Instance.GetAdLocState() != AdLocation.AdLocState.Open) {
            icon.gameObject.SetActive(false);
        }

        SceneManager.sceneLoaded += SceneManager_sceneLoaded;

        Show();
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode) {
        if (scene.name == "GameMenu") {
            Show();
        }
        else {
            Close();
        }
    }

    public void Show() {
        // The icon is hidden first, so it stays off unless all three conditions hold. When they
        // don't, Close also refreshes the ad data for a later try.
        icon.gameObject.SetActive(false);
        if (SingleMono<GameManager>.Instance.programRunMode != GameManager.ProgramRunMode.Game &&
                TJMain.Instance.isIconReady() && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open) {
            icon.gameObject.SetActive(true);
            // Click uses this item, and it stays null until one Show succeeds.
            iconDataItem = TJMain.Instance.GetIconData();
            icon.sprite = iconDataItem.iconSprite;
            TJMain.Instance.ShowIconEvent();
        } else {
            Close();
        }
    }

    public void Close() {
        icon.gameObject.SetActive(false);

        TJMain.Instance.FreshAdData(ADTYPE.icon);
        TJMain.Instance.FreshIcon();
    }

    public void Click() {
        TJMain.Instance.OpenIconUrl(iconDataItem);
    }
}
