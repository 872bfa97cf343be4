/*
 * A persistent singleton that holds the save data, skins, sounds and rewards. The save is kept as
 * JSON in PlayerPrefs under one key. Awake loads it, or on first run fills the owned-skin lists
 * from each SkinInfo's Enable flag, and every lasting change calls Save. GameSaveData raises
 * MoneyChange and VoiceSetChange for listeners. Reward runs one reward coroutine at a time, and a
 * scene load cancels it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BelviNia.EvviTec.Ads;
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;

public class GameManager : SingleMonoDontDestroyOnLoad<GameManager> {
    public enum ProgramRunMode {
        Game,

        /// <summary> 游戏调用 sdk </summary>
        Game_SDKFunc,

        /// <summary> 开发模式 </summary>
        Game_Development,
    }

    public ProgramRunMode programRunMode;

    /// <summary>
    /// Stored with JsonUtility, so only public or SerializeField fields are saved; the events are
    /// not.
    /// </summary>
    [Serializable] public class GameSaveData {
        public List<LevelSaveInfo> levelSaveInfos;

        [Serializable] public class LevelSaveInfo {
            public int level;
            public bool Finish;
        }

        public int money = 0;
        public int Money {
            get { return money; }
            set {
                // Setting the current value returns here without raising MoneyChange.
                if (value == money) {
                    return;
                }

                money = value;

                if (MoneyChange!=null) {
                    MoneyChange(money);
                }
            }
        }

        public event Action<int> MoneyChange;

        /// <summary>
        /// Owned flags indexed like the matching SkinInfo array; SkinEnable pads them with false.
        /// </summary>
        public List<bool> skinInfosNoodle;
        public int curSkinNoodle;

        public List<bool> skinInfosWan;
        public int curSkinWan;

        [SerializeField]private bool voiceOn=true;

        public bool VoiceOn {
            get {
                return voiceOn;
            }
            set {
                // There is no equality check, so every assignment raises VoiceSetChange, even with
                // the same value.
                voiceOn = value;
                

                if (VoiceSetChange != null) {
                    VoiceSetChange(value);
                }
            }
        }

        public event Action<bool> VoiceSetChange;
    }

    [NonSerialized] public int curLevel;

    [Serializable] public class SkinInfo {
        public Sprite icon;
        public Sprite[] pics;

        public int price;

        public bool Enable;
    }

    public SkinInfo[] skinInfosNoodle;
    public SkinInfo[] skinInfosWan;

    public GameSaveData saveData;

    [SerializeField] private AudioSource clickAudio;

    [SerializeField]
    [ArrayEx] private List<AudioClip> bgms;

    private int curBgm = 0;

    #region 兑换相关

    /// <summary>
    /// Only an owned skin can be selected; an unowned index returns without buying it.
    /// </summary>
    public void SetSkin(int skin, bool isNoodleSkin = true) {
        SkinInfo[] skinInfos;
        List<bool> skinList;
        if (!SkinEnable(skin, isNoodleSkin, out skinInfos, out skinList)) {
            return;
        }

        if (isNoodleSkin) {
            saveData.curSkinNoodle = skin;
            SkinSelect.InstanceNoodle.OnSkinSelect(skin);
        }
        else {
            saveData.curSkinWan = skin;
            SkinSelect.InstanceWan.OnSkinSelect(skin);
        }
    }

    /// <summary>
    /// Returns true if the skin is already owned or was just bought, and saves a purchase.
    /// </summary>
    public bool BuySkin(int skin, bool isNoodleSkin = true) {
        SkinInfo[] skinInfos;
        List<bool> skinList;
        if (SkinEnable(skin, isNoodleSkin, out skinInfos, out skinList)) {
            return true;
        }

        // Only unowned skins reach this line. Money may reach exactly 0, so a price of 100 with
        // 100 coins succeeds.
        var p = skinInfos[skin].price;

        if (saveData.Money - p < 0) {
            return false;
        }

        saveData.Money -= p;
        skinList[skin] = true;
        Save();

        return true;
    }

    /// <summary>
    /// 解锁随机装饰,免费
    /// </summary>
    public void UnLockSkinRandom_Noodle(bool isNoodleSkin = true) {
        SkinInfo[] skinInfos;
        List<bool> skinList;
        // Called with the last index only to pad the saved list, so every skin in the array has a
        // flag to pick from.
        SkinEnable((isNoodleSkin ? skinInfosNoodle : skinInfosWan).Length-1, isNoodleSkin, out skinInfos, out skinList);

        if (!skinList.Contains(false)) {
            return;
        }

        List<int> cache = new List<int>();
        for (int i = 0; i < skinList.Count; i++) {
            if (!skinList[i]) {
                cache.Add(i);
            }
        }

        // Picks evenly among the unowned indexes. Nothing is saved here, so the caller has to call
        // Save.
        skinList[cache[Random.Range(0, cache.Count)]] = true;
    }

    /// <summary>
    /// 解锁随机碗装饰,免费
    /// </summary>
    public void UnLockSkinRandom_Wan() {
        UnLockSkinRandom_Noodle(false);
    }

    private bool SkinEnable(int skin, bool isNoodleSkin, out SkinInfo[] skinInfos, out List<bool> skinList) {
        if (isNoodleSkin) {
            skinInfos = skinInfosNoodle;
            skinList = saveData.skinInfosNoodle;
        }
        else {
            skinInfos = skinInfosWan;
            skinList = saveData.skinInfosWan;
        }

        // Pads with false up to and including skin, so an index past the saved list counts as
        // unowned instead of throwing.
        if (skin >= skinList.Count) {
            for (int i = skinList.Count; i <= skin; i++) {
                skinList.Add(false);
            }
        }

        return skinList[skin];
    }

    #endregion 兑换相关

    #region 数据

    private void Awake() {
        base.Awake();
        string s = PlayerPrefs.GetString("SaveData");
        // An empty string means there is no save, so the default flags come from each
        // SkinInfo.Enable.
        if (string.IsNullOrEmpty(s)) {
            saveData.skinInfosNoodle= skinInfosNoodle.Select(q=>q.Enable).ToList();
            saveData.skinInfosWan= skinInfosWan.Select(q=>q.Enable).ToList();
        }
        else {
            Load();
        }
    }

    public void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            TJSDKBase.Instance.QuitGame();
        }
    }

    [ContextMenu("Reset")]
    public void Reset() {
        // Deletes every PlayerPrefs key, not only the save. saveData in memory stays as it is.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    [ContextMenu("LevelAllUnLock")]
    public void LevelAllUnLock() {
        // Writes 300 finished levels and saves them.
        saveData.levelSaveInfos=new List<GameSaveData.LevelSaveInfo>(300);
        for (int i = 0; i < 300; i++) {
            saveData.levelSaveInfos.Add(new GameSaveData.LevelSaveInfo { level = i + 1, Finish = true });
        }

        Save();
    }

    [ContextMenu("Save")]
    public void Save() {
        PlayerPrefs.SetString("SaveData", JsonUtility.ToJson(saveData));
        PlayerPrefs.Save();
    }

    [ContextMenu("Load")]
    public void Load() {
        string s = PlayerPrefs.GetString("SaveData");
        // FromJsonOverwrite fills the existing object, so fields missing from the JSON keep their
        // inspector values and event subscribers stay attached.
        JsonUtility.FromJsonOverwrite(s, saveData);

        saveData.Money = saveData.Money;
    }

    public void ClickAudioPlay() {
        if (!saveData.VoiceOn) {
            return;
        }

        clickAudio.Play();
    }

    public void ChangeBgm() {
        // Wraps to 0 after the last clip; with 3 clips the index goes 1, 2, 0.
        curBgm++;
        if (curBgm >= bgms.Count) {
            curBgm = 0;
        }

        var a = GetComponent<AudioSource>();
        a.clip = bgms[curBgm];
        a.Play();
    }

    /// <summary>
    /// 过关数据保存
    /// </summary>
    public void LevelPass() {
        if (programRunMode == ProgramRunMode.Game_Development) {
            saveData.Money += 500;
        }
        else {
            saveData.Money += 50;
        }

        // Marks an existing entry as finished or adds a new one, so passing the same level twice
        // adds no second entry.
        var info = saveData.levelSaveInfos.FirstOrDefault(q => q.level == curLevel);
        if (info != null) {
            info.Finish = true;
        }
        else {
            saveData.levelSaveInfos.Add(new GameSaveData.LevelSaveInfo {level = curLevel, Finish = true});
        }

        Save();
    }

    private Coroutine coroutineReward;

    /// <summary>
    /// 唯一真正存在的forda掉落,广告成功后才触发
    /// </summary>
    public void Reward(IEnumerator c) {
        // A request made while coroutineReward is set is dropped, not queued.
        if (coroutineReward == null) {
            coroutineReward = StartCoroutine(c);
        }
    }
    #endregion 数据

    IEnumerator Start() {
        saveData.Money = saveData.Money;
        // The voice setting is pushed after half a second of real time, so components that
        // subscribe in their own Start are already listening.
        yield return new WaitForSecondsRealtime(0.5f);
        saveData.VoiceOn = saveData.VoiceOn;

        // Shuffles the clips: each gets one random key.
        bgms = bgms.OrderBy(q => Random.Range(0f, 10f)).ToList();

        // On each scene load a running reward coroutine is stopped and the slot is cleared. A
        // reward still waiting on its video is then never granted.
        SceneManager.sceneLoaded+=(scene, mode)=> {
            if (coroutineReward == null) return;
            StopCoroutine(coroutineReward);
            coroutineReward = null;
        };
    }
}
