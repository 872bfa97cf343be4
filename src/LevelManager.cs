/*
 * Runs a level scene's win and lose flow. On wake it hides the pass panel, applies the level's
 * time scale and, depending on the game manager's run mode, shows ad objects and a banner.
 * Passing, either directly or after a rewarded ad, and failing both try an interstitial first and
 * then show their panel. Passing also restores normal time, spawns the Boom object and reports to
 * the game manager.
 */
using BelviNia;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : SingleMono<LevelManager>
{
    /// <summary>
    /// These objects are switched on only outside Game_Development mode.
    /// </summary>
    public GameObject[] adsEnable;
    public float timeScale;

    public GameObject Pass;
    public GameObject Fail;

    public GameObject Boom;
    private void Awake()
    {
        base.Awake();
        Pass.SetActive(false);
        Time.timeScale = timeScale;

        if (GameManager.Instance.programRunMode != GameManager.ProgramRunMode.Game_Development)
        {
            foreach (var o in adsEnable)
            {
                o.SetActive(true);
            }
        }

        if(GameManager.Instance.programRunMode == GameManager.ProgramRunMode.Game_SDKFunc)
        {
            TJSDKBase.Instance.ShowBanner(null, null);
        }
    }
    private void OnDestroy()
    {
        if(GameManager.Instance.programRunMode == GameManager.ProgramRunMode.Game_SDKFunc)
        {
            TJSDKBase.Instance.CloseBanner();
        }
    }
    /// <summary>
    /// In Game_Development the level passes at once. Otherwise it passes only if a rewarded ad is
    /// ready and its callback reports true. When no ad is ready, nothing happens.
    /// </summary>
    public void LevelPassByAds()
    {
        if (GameManager.Instance.programRunMode == GameManager.ProgramRunMode.Game_Development)
        {
            LevelPass();
            return;
        }

        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent(b =>
            {
                if (b)
                {
                    LevelPass();
                }
            }, null);
        }
    }

    private void ShowInsert()
    {
        if (GameManager.Instance.programRunMode == GameManager.ProgramRunMode.Game_Development)
        {
            return;
        }
        // Levels 1 to 3 never get an interstitial.
        if(GameManager.Instance.curLevel <= 3)
        {
            return;
        }
        if (TJSDKBase.Instance.IsInsertReady())
        {
            TJSDKBase.Instance.ShowInsert();
        }
    }
    public void LevelPass()
    {
        ShowInsert();

        Pass.SetActive(true);
        // Restores normal speed, undoing the timeScale applied in Awake; LevelFail leaves the time
        // scale unchanged.
        Time.timeScale = 1f;
        Instantiate(Boom);
        GameManager.Instance.LevelPass();
    }
    public void LevelFail()
    {
        ShowInsert();
        Fail.SetActive(true);  
    }

    void Update()
    {

    }

}
