/*
 * Builds the level selection grid at start by cloning a template icon once per level under the
 * template's parent. Finished levels and the first unfinished one get a click handler that loads
 * that level's scene, and every later unfinished level has its button disabled. Loading records
 * the chosen level as the current one on the game manager before switching scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public LevelIcon  LevelIconPrefab;
    public int LevelMax = 30;
    private void Start()
    {
        ///生成所有关卡图标
        var parent = LevelIconPrefab.transform.parent;
        var isCreatedCurIcon = false;
        for (var i = 1; i <= LevelMax; i++)
        {
            var obj = Instantiate(LevelIconPrefab);
            obj.GetComponentInChildren<Text>().text = i.ToString();
            obj.transform.SetParent(parent);
            obj.name = i.ToString();
            obj.gameObject.SetActive(true);
            obj.transform.position = LevelIconPrefab.transform.position;
            obj.transform.localScale = Vector3.one;
            var level = i;
            /// 解决死亡闭包
            var info = SingleMono<GameManager>.Instance.saveData.levelSaveInfos.FirstOrDefault(q => q.level == i);
            // Example: with levels 1 to 3 finished, icons 1 to 3 show as finished, 4 is marked
            // current, and 5 to 30 are locked with no listener.
            if (info != null && info.Finish)
            {
                obj.OnFinish();
            }
            else
            {
                if (!isCreatedCurIcon)
                {
                    isCreatedCurIcon = true;
                    obj.OnCur();
                }
                else
                {
                    obj.GetComponent<Button>().enabled = false;
                    continue;
                }
            }
            obj.GetComponent<Button>().onClick.AddListener(() =>
            {
                LoadLevel(level);
            }); 
        }
    }
    public static void LoadLevel(int l)
    {
        // Scene names are zero-padded to three digits, so level 7 loads "Level007".
        var levelName = "Level"+l.ToString("000");
        print(levelName);
        SingleMono<GameManager>.Instance.curLevel = l;
        SceneManager.LoadScene(levelName);
    }
}
