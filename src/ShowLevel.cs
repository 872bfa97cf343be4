/*
 * Shows Head plus the current level, using two digits below 10 and three otherwise, so level 5
 * gives 05 and level 12 gives 012.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowLevel : MonoBehaviour
{
    public string Head;
    void Start()
    {
        var l = SingleMono<GameManager>.Instance.curLevel;
        GetComponent<Text>().text = Head + (l>9?l.ToString("000"):l.ToString("00"));
    }
}
