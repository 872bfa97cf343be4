/*
 * Drives the game end to end: each test calls Open, sometimes with a run mode, a seed or a tweak
 * applied first, then sends text commands through Do (click, drag, key, wait, load) and checks
 * what is shown, label texts, saveData and the log. A second Open within a test checks that what
 * the first run saved comes back. Find, Shown, Text, First, Game and log come from Harness, and
 * the tests flip incentReady and incentWatched on TJSDKBase.Instance to steer how a video ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = GameManager.ProgramRunMode;

public class ProgressTests : Harness {
    [Fact]
    public void Progress_is_kept_across_scenes_and_starts() {
        Open();
        // A fresh save owns only the first of four noodle skins.
        Assert.Equal(new[] { true, false, false, false }, Game.saveData.skinInfosNoodle);
        var game = Game;
        game.saveData.Money = 70;
        game.Save();
        Do("click 1");
        Do("load GameMenu");
        // Loading GameMenu keeps the same GameManager, and exactly one object carries one, so the
        // scene load creates no second copy.
        Assert.Same(game, Game);
        Assert.Single(Engine.Objects, o => o.GetComponent<GameManager>() != null);

        Open();
        // 70 comes back only because game.Save ran before the scene changes.
        Assert.Equal("70", Text("Coins"));
        Game.LevelAllUnLock();
        Open();
        // Child 0 of a level button marks a finished level, as PassTests shows once level 1 is
        // passed, so level 10 counts as done after LevelAllUnLock.
        Assert.True(Shown("Done") && Find("10").transform.GetChild(0).gameObject.activeSelf);
        Game.Reset();
        Open();
        Assert.Equal("0", Text("Coins"));
    }
}

public class LevelMenuTests : Harness {
    [Fact]
    public void Only_the_first_unfinished_level_opens() {
        Open();
        // On a fresh save child 2 marks the open level and child 1 a locked one; clicking the
        // locked level 2 leaves the Levels panel up.
        Assert.True(Find("1").transform.GetChild(2).gameObject.activeSelf);
        Assert.True(Find("2").transform.GetChild(1).gameObject.activeSelf);
        Do("click 2");
        Assert.True(Shown("Levels"));
        Do("click 1");
        Assert.Equal(1, Game.curLevel);
        // Level 1 is shown with two digits, as "Level 01".
        Assert.Equal("Level 01", Text("LevelLabel"));
    }
}

public class LevelTests : Harness {
    [Fact]
    public void A_level_applies_the_skins_and_follows_drag_and_keys() {
        // The tweak sets both skin indices before the menu is built, so the level's sprite names
        // carry 2 and 1.
        Open(tweak: () => { Game.saveData.curSkinNoodle = 2; Game.saveData.curSkinWan = 1; });
        Do("click 1");
        Assert.True(Shown("SkipByVideo"));
        Assert.Contains("[ad] banner shown", log.ToString());
        Assert.Equal("noodle2.0", Find("NoodleHead").GetComponent<Image>().sprite.name);
        Assert.Equal("bowl1.0", Find("BowlBack").GetComponent<Image>().sprite.name);
        Assert.Equal("bowl1.2", Find("BowlFront").GetComponent<Image>().sprite.name);
        var head = Find("NoodleHead").transform;
        Do("drag 500 500 600 600");
        // Vector3.ToString rounds to two decimals, so comparing strings absorbs float error.
        Assert.Equal(new Vector3(-1, 0.1f).ToString(), head.position.ToString());
        Do("key RightArrow");
        Assert.Equal(-0.5f, head.position.x, 3);
        var line = Find("Noodle").GetComponent<LineRenderer>();
        Assert.Equal("noodle2.0", line.material.mainTexture.name);
        // The line's second point tracks the head after both the drag and the key move.
        Assert.Equal(head.position.ToString(), line.positions[1].ToString());
        Do("load GameMenu");
        Assert.Contains("[ad] banner closed", log.ToString());
    }

    [Fact]
    public void Development_mode_hides_ads_and_pays_500() {
        // Development mode shows no skip button and logs no banner, and a pass pays 500 where
        // normal mode pays 50 (see PassTests).
        Open(Mode.Game_Development);
        Do("click 1");
        Assert.False(Shown("SkipByVideo"));
        Do("drag 300 500 800 500");
        Assert.Equal(500, Game.saveData.Money);
        Assert.DoesNotContain("[ad] banner", log.ToString());
    }
}

public class PassTests : Harness {
    [Fact]
    public void Reaching_the_bowl_passes_the_level() {
        Open();
        Do("click 1");
        // A drag from 300 to 800 across the middle reaches the bowl; PassTests' second case drags
        // left from 500 to 200 into the fail zone.
        Do("drag 300 500 800 500");
        Assert.True(Shown("Pass") && Shown("Boom(Clone)"));
        Assert.False(Shown("Steam"));
        // After 1.1 seconds Boom is gone and Steam is shown.
        Do("wait 1.1");
        Assert.False(Shown("Boom(Clone)"));
        Assert.True(Shown("Steam"));
        Open();
        Assert.Equal("50", Text("Coins"));
        Assert.True(Find("1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Find("2").transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void Reaching_the_fail_zone_fails_the_level() {
        Open();
        Do("click 1");
        Do("drag 500 500 200 500");
        Assert.True(Shown("Fail"));
        Assert.False(Shown("Pass"));
        Assert.Equal(0, Game.saveData.Money);
    }

    /// <summary>
    /// Passing level 3 logs no interstitial; passing level 4 does.
    /// </summary>
    [Fact]
    public void The_interstitial_waits_until_after_level_3() {
        Open(tweak: () => Game.LevelAllUnLock());
        Do("click 3");
        Do("drag 300 500 800 500");
        Assert.DoesNotContain("interstitial", log.ToString());
        Do("load GameMenu");
        Do("click 4");
        Do("drag 300 500 800 500");
        Assert.Contains("[ad] interstitial shown", log.ToString());
    }
}

public class SkipTests : Harness {
    [Fact]
    public void A_watched_video_skips_the_level() {
        Open();
        Do("click 1");
        Do("click SkipByVideo");
        Assert.True(Shown("Pass"));
        Assert.Equal(50, Game.saveData.Money);
    }

    [Fact]
    public void No_video_or_a_skipped_one_skips_nothing() {
        Open();
        Do("click 1");
        // Two ways to fail: no video ready, then a video that was not watched; neither may pass
        // the level or pay.
        TJSDKBase.Instance.incentReady = false;
        Do("click SkipByVideo");
        TJSDKBase.Instance.incentReady = true;
        TJSDKBase.Instance.incentWatched = false;
        Do("click SkipByVideo");
        Assert.False(Shown("Pass"));
        Assert.Equal(0, Game.saveData.Money);
    }
}

public class MoneyTests : Harness {
    [Fact]
    public void The_coin_counter_follows_the_coins() {
        Open();
        // The counter follows Money without a reopen.
        Game.saveData.Money += 120;
        Assert.Equal("120", Text("Coins"));
    }
}

public class SkinTests : Harness {
    [Fact]
    public void Skins_of_both_sets_are_bought_after_yes_then_selected() {
        // With 250 coins, buying noodle skin 2 and bowl skin 2 leaves 50, so the two cost 200
        // together; a second click on an owned skin selects it, and button 2 maps to index 1.
        Open(tweak: () => Game.saveData.Money = 250);
        Do("click NoodleSkin(Clone) 2");
        Assert.True(Shown("BuyDialog"));
        Do("click Yes");
        Assert.False(Shown("BuyDialog"));
        Do("click NoodleSkin(Clone) 2");
        Do("click BowlSkin(Clone) 2");
        Do("click Yes");
        Do("click BowlSkin(Clone) 2");
        Assert.Equal(1, Game.saveData.curSkinNoodle);
        Assert.Equal(1, Game.saveData.curSkinWan);
        Assert.True(Find("BowlSkin(Clone)", 2).GetComponent<Toggle>().isOn);
        Open();
        Assert.Equal("50", Text("Coins"));
        Assert.Equal(new[] { true, true, false, false }, Game.saveData.skinInfosNoodle);
        Assert.Null(Find("NoodleSkin(Clone)", 2).GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "Lock"));
    }

    [Fact]
    public void Too_few_coins_or_no_buys_nothing() {
        Open(tweak: () => Game.saveData.Money = 250);
        // Yes on skin 4 buys nothing with 250 coins, and No declines skin 2, so the money, the
        // owned list and the selected first toggle stay as they were.
        Do("click NoodleSkin(Clone) 4");
        Do("click Yes");
        Do("click NoodleSkin(Clone) 2");
        Do("click No");
        Assert.Equal(250, Game.saveData.Money);
        Assert.Equal(new[] { true, false, false, false }, Game.saveData.skinInfosNoodle);
        Assert.True(Find("NoodleSkin(Clone)", 1).GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void A_saved_skin_list_shorter_than_the_catalogue_is_padded() {
        // RemoveRange(1, 3) leaves the bowl list one entry long; buying skin 4 pads it to four and
        // marks only the last new entry as owned.
        Open(tweak: () => { Game.saveData.Money = 300; Game.saveData.skinInfosWan.RemoveRange(1, 3); });
        Do("click BowlSkin(Clone) 4");
        Do("click Yes");
        Assert.Equal(new[] { true, false, false, true }, Game.saveData.skinInfosWan);
    }
}

public class SoundTests : Harness {
    [Fact]
    public void Voice_off_is_kept_and_mutes_the_game() {
        Open();
        // Voice off must outlast a reopen, mute the music and keep the click and level sounds
        // silent until VoiceOn undoes it.
        Do("click VoiceOff");
        Assert.True(Shown("VoiceOn") && !Shown("VoiceOff"));
        Assert.True(Find("GameManager").GetComponent<AudioSource>().mute);
        Open();
        Do("wait 0.6");
        Assert.True(Shown("VoiceOn") && !Shown("VoiceOff"));
        // GameManager is kept across scene loads, so this source is the same one checked after
        // VoiceOn.
        var music = Find("GameManager").GetComponent<AudioSource>();
        Assert.True(music.mute);
        Do("click NextMusic");
        var first = music.clip;
        Do("click NextMusic");
        Assert.NotSame(first, music.clip);
        Assert.False(Find("ClickSound").GetComponent<AudioSource>().isPlaying);
        Do("click 1");
        Assert.False(Find("LevelSound").GetComponent<AudioSource>().enabled);
        Do("load GameMenu");
        Do("click VoiceOn");
        Do("click NextMusic");
        Assert.True(Find("ClickSound").GetComponent<AudioSource>().isPlaying);
        Assert.False(music.mute);
    }
}

public class VideoCoinTests : Harness {
    [Fact]
    public void A_video_pays_500_then_the_button_rests() {
        Open();
        Do("click VideoCoins");
        Assert.False(Shown("VideoCoins"));
        Do("wait 5.1");
        Assert.True(Shown("VideoCoins"));
        Open();
        Assert.Equal("500", Text("Coins"));
    }

    [Fact]
    public void Development_mode_pays_once_and_game_mode_has_no_button() {
        // Development mode pays 500 at the click; in Game mode the button is not shown.
        Open(Mode.Game_Development);
        Do("click VideoCoins");
        Assert.Equal(500, Game.saveData.Money);
        Open(Mode.Game);
        Assert.False(Shown("VideoCoins"));
    }
}

public class RewardTests : Harness {
    // The dealer deals only these, each on the menu's card template.
    static void DealOnly(params AdsRewardX.Reward[] rewards) {
        var dealer = First<AdsRewardX>();
        // The icon is read before the list is replaced, since rewardsList[0] still refers to the
        // menu's own list at that point.
        foreach (var reward in rewards) reward.Icon = dealer.rewardsList[0].Icon;
        dealer.rewardsList = rewards;
    }

    [Fact]
    public void A_claimed_card_pays_coins_and_skins_of_both_sets() {
        // One card pays 300 coins, 1 noodle skin and 2 bowl skins, so owned counts rise from 1 to
        // 2 and from 1 to 3.
        Open(tweak: () => DealOnly(new AdsRewardX.Reward { Money = 300, noodleSkinCount = 1, WanSkinCount = 2 }));
        Do("click Flip");
        Assert.True(Shown("Back") && !Shown("Money"));
        Do("click Card(Clone) 2");
        Assert.True(First<AdsRewardX>().Dao.GetComponent<Mask>().enabled);
        Open();
        Assert.Equal("300", Text("Coins"));
        Assert.Equal(2, Game.saveData.skinInfosNoodle.Count(q => q));
        Assert.Equal(3, Game.saveData.skinInfosWan.Count(q => q));
    }

    [Fact]
    public void A_card_pays_without_video_only_when_it_shows_no_video_icon() {
        // Seed 3 gives the first and the last card different rolls.
        Open(seed: 3, tweak: () => {
            DealOnly(new AdsRewardX.Reward { Money = 100, Chance = 10 });
            First<AdsRewardX>().NoAdsChance = 0.5f;
        });
        // With no video ready, only a card without the video icon can still pay its 100.
        TJSDKBase.Instance.incentReady = false;
        var needsVideo = Find("AdsIcon", 1).GetComponent<Image>().enabled;
        Assert.NotEqual(needsVideo, Find("AdsIcon", 3).GetComponent<Image>().enabled);
        Do("click Card(Clone) 1");
        Assert.Equal(needsVideo ? 0 : 100, Game.saveData.Money);
    }

    [Fact]
    public void A_skipped_video_pays_nothing() {
        Open(tweak: () => {
            DealOnly(new AdsRewardX.Reward { Money = 100 });
            // A NoAdsChance of -1 puts the card on the video path, so the unwatched video decides
            // the result.
            First<AdsRewardX>().NoAdsChance = -1;
        });
        TJSDKBase.Instance.incentWatched = false;
        Do("click Card(Clone) 1");
        Assert.Equal(0, Game.saveData.Money);
    }

    [Fact]
    public void Chance_values_are_rising_bounds_with_the_last_as_total() {
        // Read as rising bounds with 10 as the total, reward 1 spans 0 to 0 and reward 3 spans 10
        // to 10, leaving every roll to reward 2, so all three cards show 2.
        Open(tweak: () => DealOnly(
            new AdsRewardX.Reward { Money = 1, Chance = 0 },
            new AdsRewardX.Reward { Money = 2, Chance = 10 },
            new AdsRewardX.Reward { Money = 3, Chance = 10 }));
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal("2", Text("Money", i)));
    }
}

public class AdIconTests : Harness {
    [Fact]
    public void The_promotion_icon_shows_in_the_menu_only_and_opens_its_link() {
        Open();
        // The icon's click is seen only through the log line naming the link it opened.
        Do("click AdIcon");
        Assert.Contains("[ad] icon link opened: app://promoted-game", log.ToString());
        Do("click 1");
        Assert.False(Shown("AdIcon"));
        Do("load GameMenu");
        Assert.True(Shown("AdIcon"));
    }
}

public class QuitTests : Harness {
    [Fact]
    public void Escape_quits_through_the_sdk() {
        Open();
        // Escape both sets Engine.quit, through Application.Quit, and logs the SDK's quit message.
        Do("key Escape");
        Assert.True(Engine.quit);
        Assert.Contains("[ad] quit the game", log.ToString());
    }
}
