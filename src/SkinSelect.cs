/*
 * Builds the skin shop list for one of two skin sets each time it is enabled, and destroys the
 * list when disabled. Each icon's toggle either equips an owned skin through the game manager or,
 * for a locked one, puts the selection back on the current skin and asks SureButton for
 * confirmation before buying. A successful purchase unlocks the icon. Each set registers itself in
 * its own static slot on wake.
 */
using System.Collections.Generic;
using BelviNia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkinSelect : MonoBehaviour
{
    public enum InstanceType
    {
        InstanceNoodle,
        InstanceWan
    }
    public InstanceType instanceType;
    public SkinIcon skinIconPrefab;
    public ToggleGroup toggleGroup;
    /// <summary>
    /// Set in Awake from instanceType, so the last awakened object of each type holds the slot.
    /// </summary>
    public static SkinSelect InstanceNoodle;
    public static SkinSelect InstanceWan;
    /// <summary>
    /// Filled in OnEnable and emptied in OnDisable, so re-enabling never duplicates icons.
    /// </summary>
    List<SkinIcon> skinIcons = new List<SkinIcon>();
    private void Awake()
    {
        switch (instanceType)
        {
            case InstanceType.InstanceNoodle:
                InstanceNoodle = this;
                break;
            case InstanceType.InstanceWan:
                InstanceWan = this;
                break;
        }
    }
    void Start()
    {
        skinIconPrefab.gameObject.SetActive(false);      
    }
    private void OnEnable()
    {
        var gameManager = SingleMono<GameManager>.Instance;
        var skinInfos = instanceType == InstanceType.InstanceNoodle ? gameManager.skinInfosNoodle : gameManager.skinInfosWan;
        var enableList = instanceType == InstanceType.InstanceNoodle ? gameManager.saveData.skinInfosNoodle : gameManager.saveData.skinInfosWan;
        for (int i = 0; i < skinInfos.Length; i++)
        {
            // Skins past the end of the saved list count as not owned; e.g. with a list of 3
            // entries, skin index 3 onward is locked.
            var isEnable = i >= enableList.Count ? false : enableList[i];
            var info = skinInfos[i];
            var ins = Instantiate(skinIconPrefab);
            ins.gameObject.SetActive(true);
            ins.transform.SetParent(skinIconPrefab.transform.parent);
            ins.transform.localScale = Vector3.one;
            skinIcons.Add(ins);
            ins.Icon.sprite = info.icon;
            ins.Price.text = info.price.ToString();
            if (isEnable)
            {
                ins.SetSkinEnable();
            }
            var skinIndex = i;
            var toggle = ins.GetComponent<Toggle>();
            toggle.group = toggleGroup;
            toggle.onValueChanged.AddListener(b =>
            {
                if (!b)
                {
                    return;
                }
                // Ownership is read again at click time rather than reusing isEnable.
                var en = skinIndex >= enableList.Count ? false : enableList[skinIndex];
                if (en)
                {
                    SingleMono<GameManager>.Instance.SetSkin(skinIndex,instanceType == InstanceType.InstanceNoodle);
                }
                else
                {
                    // Turns the current skin's toggle back on, which switches the locked icon off
                    // while the dialog is open.
                    ResetMark();
                    SingleMono<SureButton>.Instance.Show(() =>
                    {
                        var success = SingleMono<GameManager>.Instance.BuySkin(skinIndex,instanceType == InstanceType.InstanceNoodle);
                        if (success)
                        {
                            ins.SetSkinEnable();
                        }
                    }, null);
                }
            });
        }
        // Setting the current skin's toggle on also runs its listener, which equips that skin if
        // it is owned.
        ResetMark();
    }
    private void ResetMark()
    {
        if (skinIcons.Count > 0)
        {
            var markSkinIndex = instanceType == InstanceType.InstanceNoodle ? SingleMono<GameManager>.Instance.saveData.curSkinNoodle : SingleMono<GameManager>.Instance.saveData.curSkinWan;
            // The saved current skin index must lie within the built icons.
            skinIcons[markSkinIndex].GetComponent<Toggle>().isOn = true;
        }
    }
    /// <summary>
    /// 更改选择的皮肤
    /// </summary>
    /// <param name="skin"></param>
    public void OnSkinSelect(int skin)
    {
        skinIcons[skin].SelectIcon();
    }
    private void OnDisable()
    {
        foreach(var q in skinIcons)
        {
            Destroy(q.gameObject);
        }
        skinIcons.Clear();
    }
}
