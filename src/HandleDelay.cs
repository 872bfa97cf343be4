/*
 * After a fixed or random delay, destroys every target or activates them, once per Start. The
 * ConditionHideBool attributes mark DalayRamdom for the random case and Delay for the fixed one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 单独的Mono类的延迟销毁
/// </summary>
public class HandleDelay : MonoBehaviour {
    public enum HandleType {
        Destroy,
        Active,
    }

    public HandleType handleType;

    public GameObject[] targets;

    [Header("使用随机")]public bool DelayWithRandom;
    [ConditionHideBool("DelayWithRandom", false, info = "随机延迟")]public Vector2 DalayRamdom;
    [ConditionHideBool("DelayWithRandom", invert = true, info = "固定延迟")]public float Delay = 1;

    IEnumerator Start() {
        transform.localScale= Vector3.one;

        // With DelayWithRandom, a random time between DalayRamdom.x and DalayRamdom.y, else Delay.
        yield return new WaitForSeconds(DelayWithRandom ? Random.Range(DalayRamdom.x, DalayRamdom.y) : Delay);

        // WaitForSeconds uses scaled time, so a time scale of 0 holds the action back.
        switch (handleType) {
            case HandleType.Destroy:
                foreach (var go in targets) {
                    Destroy(go);
                }
                break;
            case HandleType.Active:
                foreach (var go in targets) {
                    go.SetActive(true);
                }
                break;
        }
    }
}
