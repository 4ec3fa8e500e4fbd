/*
 * Handles taps on the title screen, ignoring them for the first second after Awake. The first
 * accepted tap on the background or the start button plays sounds and changes to one of two list
 * scenes, depending on the area. It also sets isStartedTitle, so later taps cannot change scene
 * again or open the site.
 */
using UnityEngine;
using System.Collections;

public class TitleSceneGUI : MonoBehaviour {
    public bool isClickable;
    public bool isStartedTitle;
    public const float TimeWaitClickable = 1f;

	private void Awake()
	{
        this.isClickable = false;
        this.isStartedTitle = false;
        base.StartCoroutine(ClickableLoop());
	}

	// Use this for initialization
	private void Start () {
        // When the ending is finished, the second tutorial is incomplete and the started-second
        // flag is set, the flag is cleared, the persistent UI object is destroyed and this scene
        // is loaded again.
        if (!AppDataManager.IsCompleteTutorial2nd() && AppDataManager.IsFinishedEnding() && AppDataManager.IsAppStarted2nd())
        {
            AppDataManager.SetIsAppStarted2nd(false);
            Destroy(UIPermanent.Instance.gameObject);
            Application.LoadLevel(Application.loadedLevelName);
        }
	}

	// Update is called once per frame
	private void Update () {
	}

    public IEnumerator ClickableLoop()
    {
        yield return new WaitForSeconds(TimeWaitClickable);
        this.isClickable = true;
    }

    public void OnClickBtnBG()
    {
        if (!this.isClickable)
        {
            return;
        }

        // This tutorial event fires on every accepted tap, before the one-time start check.
        if (AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd())
        {
            TutorialManager.NextStepTutorialByEvent2nd(TutorialManager.Event2nd.BtnStart);
        }

        if (!this.isStartedTitle)
        {
            this.isStartedTitle = true;
            AudioManager.PlaySe(AudioManager.SE.TouchTitle);
            AudioManager.PlaySe(AudioManager.SE.vc12);
            if (AppDataManager.GetArea() == AppDataManager.Area.After)
            {
                AppManager.ChangeScene(AppConst.SceneNameFusumaList2);
            }
            else
            {
                AppManager.ChangeScene(AppConst.SceneNameFusumaList);
            }
            GoogleAnalytics.TrackPageView("/button/title/start", false);
        }
    }

    public void OnClickBtnStart()
    {
        if (!this.isClickable)
        {
            return;
        }
        this.OnClickBtnBG();
    }

    public void OnClickBtnOjisanSite()
    {
        if (!this.isClickable)
        {
            return;
        }

        if (this.isStartedTitle)
        {
            return;
        }
        AudioManager.PlaySe(AudioManager.SE.Decide);
        AppManager.OpenURL(AppConst.YouseiOjisanSiteURL);
        GoogleAnalytics.TrackPageView("/button/title/fan_title", false);
    }
}
