// The scenes that the engine would load: built from the game's own classes, with their fields set as the
// scenes set them. Art is blank placeholders; objects are named so that the host's `show` reads plainly.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using People;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Register maps scene names to builder methods in
/// SceneManager.builders, and each builder makes objects with Go, adds the game's components and
/// fills their fields, some private ones through Field. Menu and Level are the two builders; the
/// rest are small helpers they share.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Also handed to LevelSelect as its LevelMax.
    /// </summary>
    public const int LevelCount = 10;

    public static void Register(GameManager.ProgramRunMode mode) {
        // The lambda keeps the run mode, so every later load of the menu builds it with the same
        // mode.
        SceneManager.builders["GameMenu"] = () => Menu(mode);
        // Zero-padded to three digits: 1 gives Level001 and 10 gives Level010, and all ten names
        // use the same builder.
        for (var i = 1; i <= LevelCount; i++) SceneManager.builders["Level" + i.ToString("000")] = Level;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates; the object is
    /// switched off last, when active is false.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0) {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Finds a public or private instance field by name; a name that does not exist gives null, and
    /// the SetValue or GetValue that follows then throws.
    /// </summary>
    public static FieldInfo Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

    static Text Label(GameObject o, string text) {
        var t = o.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(GameObject o, string sprite = null) {
        var i = o.AddComponent<Image>();
        // With no sprite name the image stays blank, which the host's show prints as image blank.
        i.sprite = sprite == null ? null : new Sprite(sprite);
        return i;
    }

    // Every button also plays the click sound.
    static Button Clickable(GameObject o, params UnityAction[] calls) {
        var b = o.AddComponent<Button>();
        // The click sound is added first, so it plays before the given calls, which the button's
        // event runs in the order they were added; each button gets its own AudioControl3.
        b.onClick.AddListener(o.AddComponent<AudioControl3>().ClickAudioPlay);
        foreach (var c in calls) b.onClick.AddListener(c);
        return b;
    }

    static GameManager.SkinInfo[] Skins(string name, int pictures) {
        // Four skins of each kind: only skin 0 starts enabled, prices run 0, 100, 200 and 300, and
        // sprites are named by kind and index, as noodle2 for an icon and noodle2.0 for its first
        // picture.
        return Enumerable.Range(0, 4).Select(i => new GameManager.SkinInfo {
            icon = new Sprite(name + i), price = i * 100, Enable = i == 0,
            pics = Enumerable.Range(0, pictures).Select(p => new Sprite(name + i + "." + p)).ToArray(),
        }).ToArray();
    }

    static void Menu(GameManager.ProgramRunMode mode) {
        var manager = Go("GameManager");
        var clips = new List<AudioClip> { new AudioClip("bgm1"), new AudioClip("bgm2") };
        var music = manager.AddComponent<AudioSource>();
        // The first of the two clips starts at once; the same list goes into the private bgms
        // field below.
        music.clip = clips[0];
        music.Play();
        manager.AddComponent<AudioControl>();
        var click = Go("ClickSound", manager).AddComponent<AudioSource>();
        click.clip = new AudioClip("click");
        var game = manager.AddComponent<GameManager>();
        game.programRunMode = mode;
        game.skinInfosNoodle = Skins("noodle", 1);
        game.skinInfosWan = Skins("bowl", 3);
        Field(game, "clickAudio").SetValue(game, click);
        Field(game, "bgms").SetValue(game, clips);

        var ads = Go("Ads").AddComponent<Ads>();
        ads.icon = Picture(Go("AdIcon", ads.gameObject));
        Clickable(ads.icon.gameObject, ads.Click);

        var coins = Go("Coins");
        // The Money component writes to a blank Text on the same object.
        coins.AddComponent<Money>().text = Label(coins, "");

        var levels = Go("Levels").AddComponent<LevelSelect>();
        levels.LevelMax = LevelCount;
        // The level icon is made inactive; of its markers only Locked starts on, while Done and
        // Current start off.
        var icon = Go("LevelIcon", levels.gameObject, false);
        Label(icon, "");
        Clickable(icon);
        levels.LevelIconPrefab = icon.AddComponent<LevelIcon>();
        levels.LevelIconPrefab.FinishOn = new[] { Go("Done", icon, false) };
        levels.LevelIconPrefab.FinishOff = new[] { Go("Locked", icon) };
        levels.LevelIconPrefab.Cur = new[] { Go("Current", icon, false) };

        // Both panels come from one builder and differ only in name and instance type: NoodleSkins
        // with the template NoodleSkin, and BowlSkins with the template BowlSkin.
        SkinPanel("NoodleSkin", SkinSelect.InstanceType.InstanceNoodle);
        SkinPanel("BowlSkin", SkinSelect.InstanceType.InstanceWan);

        var dialog = Go("BuyDialog");
        var sure = dialog.AddComponent<SureButton>();
        // Each answer runs its SureButton call first and then hides the whole dialog.
        Clickable(Go("Yes", dialog), sure.ClickSure, () => dialog.SetActive(false));
        Clickable(Go("No", dialog), sure.ClickCancle, () => dialog.SetActive(false));

        var voice = Go("Voice");
        var audio = voice.AddComponent<AudioFunc>();
        var off = Go("VoiceOff", voice);
        var on = Go("VoiceOn", voice);
        // showOn shows the VoiceOff object and hides VoiceOn, and showOff does the reverse, so
        // only one of the two is visible at a time.
        UnityAction showOn = () => { off.SetActive(true); on.SetActive(false); };
        UnityAction showOff = () => { off.SetActive(false); on.SetActive(true); };
        ((UnityEvent)Field(audio, "VoiceOn_").GetValue(audio)).AddListener(showOn);
        ((UnityEvent)Field(audio, "VoiceOff_").GetValue(audio)).AddListener(showOff);
        // The same swaps are hooked to the private VoiceOn_ and VoiceOff_ events of AudioFunc
        // above, and also run right after each button's own call.
        Clickable(off, audio.VoiceOff, showOff);
        Clickable(on, audio.VoiceOn, showOn);
        // GameManager.Instance is read when the button is clicked, not when the menu is built.
        Clickable(Go("NextMusic"), () => GameManager.Instance.ChangeBgm());

        var video = Go("VideoCoins");
        var help = video.AddComponent<AdsHelpFunc>();
        help.cdTime = 5;
        Clickable(video, help.GotMoneyByAds);

        var rewards = Go("Rewards");
        var dealer = rewards.AddComponent<AdsRewardX>();
        // Three slots at x = i * 2 - 4, that is -2, 0 and 2, all at y -3.
        dealer.adsRewardGrids = Enumerable.Range(1, 3).Select(i => Go("Slot" + i, rewards, true, i * 2 - 4, -3).transform).ToArray();
        // The card is an inactive template that holds the reward texts, which start at 0, 1 and 1,
        // and a hidden Back.
        var card = Go("Card", rewards, false);
        var grid = card.AddComponent<AdsRewardGrid>();
        grid.AdsIcon = Picture(Go("AdsIcon", card), "video");
        grid.textMoney = Label(Go("Money", card), "0");
        grid.textNoodleSkinCount = Label(Go("NoodleSkins", card), "1");
        grid.textWanSkinCount = Label(Go("BowlSkins", card), "1");
        grid.Bac = Go("Back", card, false).transform;
        // A click first takes the reward, then passes the card's transform to AniDao.
        Clickable(card, grid.GetReward, () => dealer.AniDao(card.transform));
        // All three rewards share the one card as their icon and differ in money, skin counts and
        // Chance.
        dealer.rewardsList = new[] {
            new AdsRewardX.Reward { Icon = grid, Money = 100, Chance = 50 },
            new AdsRewardX.Reward { Icon = grid, Money = 200, noodleSkinCount = 1, Chance = 80 },
            new AdsRewardX.Reward { Icon = grid, Money = 300, noodleSkinCount = 1, WanSkinCount = 1, Chance = 100 },
        };
        Clickable(Go("Flip", rewards), () => dealer.TrunAllGrid(true));
        // Made with a RectTransform through the constructor's type list; its Mask starts disabled,
        // which show reports as mask off.
        dealer.Dao = new GameObject("Dao", typeof(RectTransform));
        dealer.Dao.transform.SetParent(rewards.transform);
        dealer.Dao.AddComponent<Mask>().enabled = false;
    }

    /// <summary>
    /// Builds a panel with a ToggleGroup and an inactive icon template, and wires the template's
    /// Toggle, Icon image, Price text and Lock object into its SkinIcon.
    /// </summary>
    static void SkinPanel(string name, SkinSelect.InstanceType type) {
        var panel = Go(name + "s");
        var select = panel.AddComponent<SkinSelect>();
        select.instanceType = type;
        select.toggleGroup = panel.AddComponent<ToggleGroup>();
        var template = Go(name, panel, false);
        select.skinIconPrefab = template.AddComponent<SkinIcon>();
        select.skinIconPrefab.SelectToggle = template.AddComponent<Toggle>();
        select.skinIconPrefab.Icon = Picture(Go("Icon", template));
        select.skinIconPrefab.Price = Label(Go("Price", template), "");
        // The Lock object starts visible.
        select.skinIconPrefab.enableDisActive = new[] { Go("Lock", template) };
    }

    static void Level() {
        var camera = Go("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // Boom sits under a Prefabs root that is switched off, so Boom is not active in the
        // hierarchy; its HandleDelay targets Boom itself.
        var boom = Go("Boom", Go("Prefabs", null, false));
        boom.AddComponent<HandleDelay>().targets = new[] { boom };
        var manager = Go("LevelManager").AddComponent<LevelManager>();
        manager.timeScale = 1;
        manager.Boom = boom;
        // Pass and Fail are inactive labels handed to the LevelManager.
        manager.Pass = Label(Go("Pass", null, false), "Level passed").gameObject;
        manager.Fail = Label(Go("Fail", null, false), "Level failed").gameObject;
        // The skip-by-video button starts hidden and calls LevelPassByAds; Clickable returns the
        // Button, so its gameObject is what goes into adsEnable.
        manager.adsEnable = new[] { Clickable(Go("SkipByVideo", null, false), manager.LevelPassByAds).gameObject };
        // The level label's text starts empty, and ShowLevel gets the prefix Level followed by a
        // space.
        Label(Go("LevelLabel"), "").gameObject.AddComponent<ShowLevel>().Head = "Level ";

        // The head starts at (-2, 0) with the tag Noodle, a body and a 0.5 by 0.5 box; the bowl's
        // trigger below checks for that tag.
        var head = Go("NoodleHead", null, true, -2, 0);
        head.tag = "Noodle";
        head.AddComponent<Rigidbody2D>();
        head.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var headImage = Picture(head);
        head.AddComponent<Player>();
        head.AddComponent<PlayerTest>().speedH = 30;
        var noodle = Go("Noodle");
        // The noodle runs through two points: a tail at (-3, 0), then the head.
        noodle.AddComponent<Noodle>().points = new[] { Go("NoodleTail", noodle, true, -3, 0).transform, head.transform };
        var noodleSkin = noodle.AddComponent<ApplySkin>();
        noodleSkin.images = new[] { headImage };
        noodleSkin.lineRenderer = noodle.GetComponent<LineRenderer>();

        // The bowl at (2, 0) has a trigger collider and passes the level; the head starts four
        // units to its left.
        var bowl = Go("Bowl", null, true, 2, 0);
        bowl.AddComponent<BoxCollider2D>().isTrigger = true;
        bowl.AddComponent<GamePass>().triggerNoodleThen = GamePass.TriggerNoodleThen.Pass;
        var back = bowl.AddComponent<ApplySkin>();
        // The back and front take the two bowl skin types, Wan1 and Wan2, each on its own image.
        back.skinType = ApplySkin.SkinType.Wan1;
        back.images = new[] { Picture(Go("BowlBack", bowl)) };
        var front = Go("BowlFront", bowl).AddComponent<ApplySkin>();
        front.skinType = ApplySkin.SkinType.Wan2;
        front.images = new[] { Picture(front.gameObject) };
        var steam = Go("Steam", bowl, false);
        // A People_T_Physics2D set to react to a trigger entered by an object tagged Noodle, then
        // a log message, a delay whose range is 0.5 at both ends, and a PeopleGameObject set to
        // enable the hidden Steam.
        var chain = bowl.AddComponent<People_T_Physics2D>();
        chain.TriggerEnter = true;
        chain.TriggerTag = "Noodle";
        var log = bowl.AddComponent<PeopleDebug>();
        Field(log, "info").SetValue(log, "The noodle lands in the bowl");
        bowl.AddComponent<PeopleDelay>().randomRange = new Vector2(0.5f, 0.5f);
        var show = bowl.AddComponent<PeopleGameObject>();
        show.enableState = true;
        show.targets = new List<GameObject> { steam };

        // The fail zone at x -4.5 is a trigger that fails the level; the noodle's tail starts at x
        // -3, to the right of it.
        var fail = Go("FailZone", null, true, -4.5f, 0);
        fail.AddComponent<BoxCollider2D>().isTrigger = true;
        fail.AddComponent<GamePass>().triggerNoodleThen = GamePass.TriggerNoodleThen.Fail;

        // The level sound starts playing at once and gets an AudioControl2.
        var sound = Go("LevelSound").AddComponent<AudioSource>();
        sound.clip = new AudioClip("pour");
        sound.Play();
        sound.gameObject.AddComponent<AudioControl2>();
    }
}
