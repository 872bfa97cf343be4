/*
 * Fills each slot in adsRewardGrids with a card chosen by a weighted roll over rewardsList, and
 * can flip the cards or move the Dao overlay. Chance values work as cumulative thresholds.
 * rewardsList must be ordered by rising Chance, and the last entry's Chance sets the range of the
 * roll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AdsRewardX : MonoBehaviour {
    [ArrayEx] public Transform[] adsRewardGrids;

    [Serializable] public class Reward {
        public AdsRewardGrid Icon;
        public int Money;
        public int noodleSkinCount;
        public int WanSkinCount;

        public int Chance = 10;

        [NonSerialized]public bool adsNeed=true;
    }

    public Reward[] rewardsList;

    public GameObject Dao;

    public float NoAdsChance = 0.1f;

    void Start()
    {
        var chanceMax = rewardsList[rewardsList.Length-1].Chance;

        foreach (var slot in adsRewardGrids)
        {
                int selectChance = Random.Range(0, chanceMax);

                // First takes the first entry whose Chance is above the roll. With Chance values
                // 10, 30 and 100 the roll is 0..99: 0..9 picks the first entry, 10..29 the second
                // and 30..99 the third.
                var reward = rewardsList.First(q=>q.Chance> selectChance);

                // The entry is shared; each card keeps this roll from SetData.
                reward.adsNeed = Random.Range(0f,1f) > NoAdsChance;

                var grid = Instantiate(reward.Icon);

                grid.transform.SetParent(slot);
                grid.gameObject.SetActive(true);
                grid.SetData(reward);

                grid.transform.localScale = Vector3.one;
                grid.transform.localPosition = Vector3.zero;
        }
    }

    public void TrunAllGrid(bool toBack)
    {
        // Passing false skips inactive cards.
        AdsRewardGrid[] g = transform.GetComponentsInChildren<AdsRewardGrid>(false);

        foreach (var w in g) {
            w.Trun(toBack);
        }
    }

    public void AniDao(Transform t) {
        StartCoroutine(AniDaoProcess(t));

    }

    IEnumerator AniDaoProcess(Transform t) {
        var r= Dao.GetComponent<RectTransform>();
        r.anchoredPosition += Vector2.up * 300;

        // Puts Dao on t's position, then lifts it 40 units up in anchored space.
        Dao.transform.position = t.position;
        r.anchoredPosition += Vector2.up * 40;
        Dao.GetComponent<Mask>().enabled = true;
        yield return null;
    }
}
