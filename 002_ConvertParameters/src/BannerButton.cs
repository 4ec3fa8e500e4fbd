/*
 * Shows a server-provided banner as a clickable button once it is ready, keeping a default texture
 * and a disabled collider until then. After the tutorial, Start queues a worker that waits for the
 * config link and then chains a second worker that waits for the texture. Either worker stops
 * quietly once AppServerManager reports both requests finished. A click opens the link and records
 * an analytics page view whose path depends on whether the ending has been seen.
 */
using UnityEngine;
using System.Collections;

public class BannerButton : MonoBehaviour {
    // Serialize
    [SerializeField]
    private Texture2D _defaultTex2D;
    [SerializeField]
    private UITexture _texture;

    private WorkerManager _worker;
    public UIButtonMessage _button;

    public bool IsEnable { get; set; }

    void Awake()
    {
        _worker = new WorkerManager();
        _button = this.GetComponent<UIButtonMessage>();

        IsEnable = false;
    }

    // Use this for initialization
    void Start()
    {
        _texture.mainTexture = _defaultTex2D;

        if (AppDataManager.IsCompleteTutorial())
        {
            _worker.AddWorker(WorkerLinkLoadWait());
        }

        // The collider is disabled here and enabled only when a texture arrives, so before that,
        // or when no banner ever loads, clicks reach nothing.
        _button.collider.enabled = false;
    }

    public void OnClickBtnBanner()
    {
        if (!IsEnable) return;

        AudioManager.PlaySe(AudioManager.SE.Decide);
        AppManager.OpenURL(AppServerManager.GetBannerLink());

        if (AppDataManager.IsFinishedEnding())
        {
            GoogleAnalytics.TrackPageView("/button/husuma_select/banner_2nd", false);
        }
        else
        {
            GoogleAnalytics.TrackPageView("/button/husuma_select/banner", false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        _worker.Update();
    }

    IEnumerator WorkerLinkLoadWait()
    {
        while (true)
        {
            string link = AppServerManager.GetBannerLink();
            if (!string.IsNullOrEmpty(link))
            {
                // The texture worker is added while the manager iterates in reverse, so it first
                // runs on the next frame. The link is checked before IsFinish, so a link found on
                // the final frame still goes ahead.
                _worker.AddWorker(WorkerBannerLoadWait());
                yield break;
            }

            if (AppServerManager.IsFinish)
            {
                yield break;
            }

            yield return null;
        }
    }

    IEnumerator WorkerBannerLoadWait()
    {
        while (true)
        {
            Texture2D tex = AppServerManager.GetBanner();
            if (tex != null)
            {
                _texture.mainTexture = tex;
                // This resets the UV rect so the whole downloaded texture is shown.
                _texture.uvRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

                _button.collider.enabled = true;
                IsEnable = true;

                yield break;
            }

            if (AppServerManager.IsFinish)
            {
                yield break;
            }

            yield return null;
        }
    }
}
