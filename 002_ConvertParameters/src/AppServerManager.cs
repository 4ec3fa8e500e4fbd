/*
 * Fetches a banner image and a text config from the server's image directory in the background and
 * exposes the results through static getters. Start queues two workers on a WorkerManager, which
 * Update advances once per frame. Each request gives up after ConnectionTimeOut seconds and then
 * sets its finished flag, whether it succeeded or not. IsFinish becomes true once both flags are
 * set, and BannerButton uses it to stop waiting.
 */
using UnityEngine;
using System.Collections;

public class AppServerManager : MonoBehaviour {
    private const float ConnectionTimeOut = 10f;
    private const string BannerURL = AppConst.ImageDir + "banner_button.png";
    private const string ConfigURL = AppConst.ImageDir + "config.txt";

    private const string CommentChara = "#";
    private const string BannerLinkKey = "bannerlink=";

    // singleton
    private static AppServerManager _instance;
    public static AppServerManager Instance { get { return _instance; } }

    // static
    private static bool _isFinish = false;
    /// <summary>
    /// This reads instance fields, so the singleton must already be set. It reports that both
    /// requests have ended, not that they succeeded.
    /// </summary>
    public static bool IsFinish { get { return _instance._isBannerTexFinish && _instance._isBannerLinkFinish; } }


    // reference
    private WorkerManager _worker;

    // member
    private bool _isBannerTexFinish = false;
    private bool _isBannerLinkFinish = false;
    private Texture2D _bannerTex = null;
    private string _bannerLink = string.Empty;

    // Awake
    void Awake() {
        // singleton
        if (_instance == null) {
            _instance = this;
            _worker = new WorkerManager();
        }
    }

    // Start
	void Start() {

        // register the workers
        _isBannerTexFinish = false;
        _isBannerLinkFinish = false;
        _worker.AddWorker(WorkerGetBanner());
        _worker.AddWorker(WorkerGetConfig());
	}
	
	// Update
	void Update() {
        _worker.Update();
	}

    // get banner{
    IEnumerator WorkerGetBanner()
    {
        WWW www = new WWW(BannerURL);
        float timeBase = TimeBase();
        while (!www.isDone)
        {
            if (IsConnectionTimeOut(timeBase))
            {
                //通信失敗
                break;
            }
            yield return null;
        }

        // A timed-out request still has isDone false, so it falls into the failure branch.
        if (www.error == null && www.isDone)
        {
            // 通信成功
            Debug.Log("Banner get succeeded. response -> " + www.text);
            // textには404のHTMLが変えるので、texが空で無いときだけ取ってくる
            if (!www.text.Contains("html")) _bannerTex = www.texture;
        }
        else
        {
            // 失敗
            Debug.LogWarning("Banner get failed. response -> " + www.error);
        }

        // The flag is set after the texture is stored, so a caller that sees the flag also sees
        // any banner that loaded.
        _isBannerTexFinish = true;
    }

    // get config file
    IEnumerator WorkerGetConfig()
    {
        WWW www = new WWW(ConfigURL);
        float timeBase = TimeBase();
        while (!www.isDone) {
            if (IsConnectionTimeOut(timeBase)) {
                //通信失敗
                break;
            }
            yield return null;
        }

        if (www.error == null && www.isDone) {
            // 通信成功
            Debug.Log("Config get succeeded. response -> " + www.text);
            ParseConfig(www.text);
        }
        else {
            // 失敗
            Debug.LogWarning("Config get failed. response -> " + www.error);
        }

        _isBannerLinkFinish = true;
    }

    // 設定ファイルの解析
    void ParseConfig(string src)
    {
        char[] separators = { '\n', '\r' };

        // Splitting on both characters turns each CRLF into an extra empty entry, which is skipped
        // because it matches neither prefix.
        string[] configLines = src.Split(separators);

        foreach (string rawLine in configLines)
        {
            string line = rawLine.Trim();

          // Lines are trimmed first, so indented comments and keys still match; both prefix checks
          // are case-sensitive.
          if (line.StartsWith(CommentChara)) continue;

          if (line.StartsWith(BannerLinkKey))
          {
                // The link is everything after "bannerlink=" on the line. If several such lines
                // exist, the last one wins.
                _bannerLink = line.Substring(BannerLinkKey.Length);
                Debug.Log("Parse link -> " + _bannerLink);
          }
        }
    }


    // utility func

    private float TimeBase()
    {
        return Time.time;
    }

    /// <summary>
    /// For a request started at time 3.0 with the 10-second timeout, the first frame where
    /// Time.time is past 13.0 reports a timeout.
    /// </summary>
    private bool IsConnectionTimeOut(float timeBase) {
        // 何秒経っていたらとりこぼし
        return (timeBase + ConnectionTimeOut < Time.time) ? true : false;
    }

    // static func
    public static Texture2D GetBanner() {
        // This returns null until a banner loads, and it stays null if the request fails or
        // returns an HTML page.
        return _instance._bannerTex;
    }

    public static string GetBannerLink() {
        return _instance._bannerLink;
    }
}
