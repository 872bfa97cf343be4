// Stand-in for the ad SDK: it shows no ads. Each call prints one line that says what an ad would do.
// By default a rewarded video is ready and watched to the end, the icon is ready and the ad location is
// open; a test may make a video not ready or skipped.
using System;
using UnityEngine;

public class TJSDKBase {
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public bool incentReady = true;
    public bool incentWatched = true;

    internal static void Say(string what) { Debug.Log("[ad] " + what); }

    public void Setup() { Say("set up"); }
    public void QuitGame() { Say("quit the game"); Application.Quit(); }
    public void ShowBanner(object a, object b) { Say("banner shown"); }
    public void CloseBanner() { Say("banner closed"); }
    public bool IsInsertReady() { return true; }
    public void ShowInsert() { Say("interstitial shown"); }
    public bool IsIncentReady() { return incentReady; }

    public void ShowIncent(Action<bool> result, Action closed = null) {
        Say(incentWatched ? "rewarded video watched to the end" : "rewarded video skipped");
        result?.Invoke(incentWatched);
        closed?.Invoke();
    }

    public BelviNia.EvviTec.Ads.AdLocation.AdLocState GetAdLocState() { return BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open; }
}

namespace BelviNia.EvviTec.Ads {
    public class AdLocation {
        public enum AdLocState { Open, Close }
    }
}

namespace BelviNia.EvviTec.TJMiniAd {
    public enum ADTYPE { icon }

    public class TJDataItem {
        public Sprite iconSprite = new Sprite("ad icon");
        public string link = "app://promoted-game";
    }

    public class TJMain {
        public static readonly TJMain Instance = new TJMain();
        readonly TJDataItem item = new TJDataItem();

        public bool isIconReady() { return true; }
        public TJDataItem GetIconData() { return item; }
        public void ShowIconEvent() { TJSDKBase.Say("icon shown"); }
        public void FreshAdData(ADTYPE type) { }
        public void FreshIcon() { }
        public void OpenIconUrl(TJDataItem data) { TJSDKBase.Say("icon link opened: " + data?.link); }
    }
}
