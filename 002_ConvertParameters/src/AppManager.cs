/*
 * Runs a single persistent manager that moves between scenes through a fade and an empty
 * in-between scene, and saves app data when the app pauses or quits. ChangeScene first rewrites
 * the requested scene name for the tutorial, the once-a-day Omikuji and room completion. It stores
 * the result in lastLoadLevelName, starts a fade-out and then starts LoadPostProcessLoop. That
 * loop waits for the fade, loads SceneSpace, clears the movie clip cache, loads the stored scene
 * and fades back in. IsDoneLoad checks both the pending scene load and the fade, and
 * IsEnableChangeScene uses it to refuse new changes while one is under way. The static methods
 * reach their coroutine host through _instance, so a manager must have run Awake before any of
 * them starts a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.swf;
    
public class AppManager : MonoBehaviour
{
    // const
    public const float  WaitLoadPostProcessLoop = 0.02f;
    public const float  DurationFadeOutLoad = 0.2f;
    public const float  DurationFadeInLoad = 0.2f;
    public const float  DurationFadeOutLoadRoom = 0.3f;
    public const float  DurationFadeInLoadRoom = 0.2f;

    // singleton
    private static AppManager   _instance;
    public static AppManager    Instance { get { return _instance; } }

    public Transform    panelCommon;

    // static
    private static AsyncOperation _loadOperation;
    public  static string   lastLoadLevelName;

    void Awake()
    {
        Application.targetFrameRate = 60;

        // singleton
        if (_instance == null)
        {
            _instance = this;
            InitializeLoad();
            // Only the first instance survives scene loads and later copies destroy themselves.
            // LoadPrefabMarker below still runs for those copies, because Destroy takes effect
            // only at the end of the frame, so markers in each newly loaded scene are handled.
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);

        LoadPrefabMarker();
    }

	// Use this for initialization
	void Start() {

        string purchaseState = AppStorePurchase.PurchaseState();

        // Any purchase state containing "PURCHASED" counts as a completed purchase. The flag is
        // saved before the stored state is cleared, so the purchase is persisted before the record
        // of it is dropped.
        if (!string.IsNullOrEmpty(purchaseState) && purchaseState.IndexOf("PURCHASED") >= 0)
        {
            AppDataManager.SetIsStackPayCan(true);

            AppDataManager.Save();
            AppStorePurchase.ClearState();
        }
	}

    void Update()
    {
    }

    //<summary>
    //ロード時の設定を行う
    //</summary>
    void InitializeLoad()
    {
        // This seeds lastLoadLevelName with the scene the app started in; ChangeScene overwrites
        // it with each new target.
        lastLoadLevelName = Application.loadedLevelName;

        GoogleAnalytics.StartSession();

        if (!AppDataManager.IsAppStarted())
        {
            // The started flag is set before the first-launch event is tracked, so that event is
            // sent only while the flag is unset (once per install, provided the flag is saved).
            // The starting event below is tracked on every launch.
            AppDataManager.SetIsAppStarted(true);
            GoogleAnalytics.TrackPageView("/event/first_time_starting", false);
        }

        GoogleAnalytics.TrackPageView("/event/starting", true);

        GoogleAnalytics.Dispatch();
    }

    // Prefabマーカーをロードする
    void LoadPrefabMarker()
    {
        // Each scene can place tagged marker objects. Only a marker named
        // PrefabMarkerNameUIPermanent is handled; for any other name, the continue in the default
        // case moves on to the next marker and leaves that marker in place.
        GameObject[] prefabMarkers = GameObject.FindGameObjectsWithTag(AppConst.TagPrefabMarker);

        string prefabPath = string.Empty;
        string prefabName = string.Empty;

        foreach (GameObject prefabMarker in prefabMarkers)
        {
            switch (prefabMarker.name)
            {
                case ResourcesConst.PrefabMarkerNameUIPermanent:
                    prefabPath = ResourcesConst.PrefabUIPermanent;
                    prefabName = ResourcesConst.PrefabNameUIPermanent;
                    break;

                default:
                    continue;
            }

            // アタッチされているマーカーは削除する
            Destroy(prefabMarker);

            // シーン内に同じもの(もしくはその名前でデータを保持しているもの)があったら初期化通知を送る
            GameObject existingObj = GameObject.Find(prefabName);
            // An object that already carries the prefab name, such as one created for an earlier
            // marker, receives the Initialize message instead of getting a second copy.
            // DontRequireReceiver keeps SendMessage from reporting an error when the object has no
            // such method.
            if (existingObj != null)
            {
                existingObj.SendMessage(AppConst.MethodNameInitialize, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // 無ければPrefabをロードして適応
                GameObject newObj = Instantiate(Resources.Load(prefabPath)) as GameObject;
                // Renaming drops the "(Clone)" suffix that Instantiate adds, so
                // GameObject.Find(prefabName) matches this object the next time a marker is
                // processed.
                newObj.name = prefabName;
            }
        }
    }

    void OnApplicationQuit()
    {
        AppDataManager.Save();
    }

    /// <summary>
    /// Data is saved on both pausing and resuming, since pauseStatus is not checked.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        AppDataManager.Save();
    }

    //<summary>
    //指定したURLを開く
    //</summary>
    public static void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

    //<summary>
    //現在のシーンとnextSceneNameが同じかどうかを比較する
    //</summary>
    public static bool EqualsSceneName(string nextSceneName)
    {
        // This is an ordinal, case-sensitive comparison with the name of the currently loaded
        // scene.
        return (Application.loadedLevelName.Equals(nextSceneName));
    }

    //<summary>
    //現在のシーン遷移が有効かどうかをチェックする
    //<param name="nextSceneName">次に遷移するシーンのシーン名</param>
    //</summary>
    public static bool IsEnableChangeScene(string nextSceneName)
    {
        // 現在のシーンと同じなら遷移はしない
        if (EqualsSceneName(nextSceneName)) return false;

        // ロード中(フェード中)ならシーン遷移はしない
        if (!IsDoneLoad()) return false;

        return true;
    }

    //<summary>
    //指定したシーンへ非同期ロードで遷移する
    //<param name="nextSceneName">次に遷移するシーンのシーン名</param>
    //</summary>
    public static void ChangeScene(string nextSceneName)
    {
        // Between the first ending and completion of the second tutorial, the ad banner is hidden
        // on every scene change.
        if (AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd())
        {
            AdBannerObserver.Hide();
        }

        // チュートリアルになにか変更を加える
        if (!AppDataManager.IsCompleteTutorial())
        {
            // Until the tutorial is complete, any target other than Title is replaced by the scene
            // TutorialManager returns, and a tutorial visit to Room always opens the Plant room.
            AdBannerObserver.Hide();
            if (nextSceneName != AppConst.SceneNameTitle)
            {
                nextSceneName = TutorialManager.GetTutorialSceneName();
            }

            if (nextSceneName == AppConst.SceneNameRoom)
            {
                AppDataManager.SetLastRoomID(RoomData.RoomID.Plant);
            }
        }

        // シーン遷移不可能な条件
        if (!IsEnableChangeScene(nextSceneName)) return;

        // チュートリアル後の御神籤関連
        if (AppDataManager.IsCompleteTutorial() && nextSceneName == AppConst.SceneNameFusumaList)
        {
            // Once per day as defined by TimeManager, the first request for FusumaList is sent to
            // Omikuji instead. Today's string is stored first, so the next request that day
            // reaches FusumaList. This runs after the IsEnableChangeScene check, so the redirected
            // name is not compared with the current scene.
            string nowDay = TimeManager.GetDefinedTodayString();
            string lastOmikujiDay = AppDataManager.GetLastOmikujiDay();

            if (nowDay != lastOmikujiDay)
            {
                AppDataManager.SetLastOmikujiDay(nowDay);
                nextSceneName = AppConst.SceneNameOmikuji;
            }
        }

        // チュートリアル2nd後の御神籤関連
        if (AppDataManager.IsCompleteTutorial2nd() && nextSceneName == AppConst.SceneNameFusumaList2)
        {
            // This applies the same daily redirect to FusumaList2 after the second tutorial. Both
            // lists share the one stored Omikuji day, so a visit through either list uses up that
            // day.
            string nowDay = TimeManager.GetDefinedTodayString();
            string lastOmikujiDay = AppDataManager.GetLastOmikujiDay();

            if (nowDay != lastOmikujiDay)
            {
                AppDataManager.SetLastOmikujiDay(nowDay);
                nextSceneName = AppConst.SceneNameOmikuji;
            }
        }

        if (AppDataManager.IsCompleteTutorial() && nextSceneName == AppConst.SceneNameRoom)
        {
            // A Room request shows the Complete scene instead in two cases: the last room now
            // counts as complete but its completion is not yet marked finished, or it is marked
            // finished and every room is complete but the ending is not. In the After area, that
            // second case uses the 2nd-stage checks.
            RoomData.RoomID lastRoomID = AppDataManager.GetLastRoomID();
            if(AppDataManager.GetArea() == AppDataManager.Area.After)
            {
                if(!AppDataManager.IsFinishedComplete(lastRoomID))
                {
                    if(RoomScene.IsCompleteRoom(lastRoomID))
                    {
                        nextSceneName = AppConst.SceneNameComplete;
                    }
                }
                else
                {
                    if(AppDataManager.IsAllComplete2nd() && !AppDataManager.IsFinishedEnding2nd())
                    {
                        nextSceneName = AppConst.SceneNameComplete;
                    }
                }
            }
            else
            {
                if(!AppDataManager.IsFinishedComplete(lastRoomID))
                {
                    if(RoomScene.IsCompleteRoom(lastRoomID))
                    {
                        nextSceneName = AppConst.SceneNameComplete;
                    }
                }
                else
                {
                    if(AppDataManager.IsAllComplete() && !AppDataManager.IsFinishedEnding())
                    {
                        nextSceneName = AppConst.SceneNameComplete;
                    }
                }
            }
        }

        // シーン遷移時のフラグ
        lastLoadLevelName = nextSceneName;

        // フェードアウト
        if (lastLoadLevelName == AppConst.SceneNameRoom || lastLoadLevelName == AppConst.SceneNameComplete)
        {
            // Room and Complete targets fade out to white using the longer room duration, and
            // other scenes fade to black. The load loop reads lastLoadLevelName, set just above,
            // as its target.
            ScreenFader.WhiteOutScreen(DurationFadeOutLoadRoom, true, true);
        }
        else
        {
            ScreenFader.BlackOutScreen(DurationFadeOutLoad, true, true);
        }

        // 読み込み後の終了待ちループを呼び出す
        _instance.StartCoroutine(LoadPostProcessLoop());
    }

    //<summary>
    //タイトルに戻る際に次のシーンで行いたい処理をラムダで渡しておく
    //</summary>
    public static void FadeOutAndIn(bool isLoading, System.Action action)
    {
        // This only fades and runs the action. No scene load starts and _loadOperation is left
        // unchanged, so IsDoneLoad is affected only through the fade.
        ScreenFader.WhiteOutScreen(DurationFadeOutLoadRoom, true, isLoading);

        // 読み込み後の終了待ちループを呼び出す
        _instance.StartCoroutine(FadePostProcessLoop(action));

    }

    //<summary>
    //読み込みが完了しているかどうかを返す
    //</summary>
    public static bool IsDoneLoad()
    {
        // Before any load has started, _loadOperation is null and this returns true without
        // checking the fade; after that, both the last load and the fade must be finished.
        if (_loadOperation == null) return true;
        return _loadOperation.isDone && ScreenFader.IsDoneFade();
    }

    //<summary>
    //フェードが完了しているかどうかを返す
    //</summary>
    public static bool IsDoneFade()
    {
        return ScreenFader.IsDoneFade();
    }

    //<summary>
    //フェード終了後に行いたい処理をラムダで渡しておく
    //</summary>
    public static IEnumerator FadePostProcessLoop(System.Action action)
    {
        while (true)
        {
            // The loop polls every WaitLoadPostProcessLoop seconds (0.02). The action runs once,
            // right after the fade-out finishes, and the fade-in starts one frame later.
            yield return new WaitForSeconds(WaitLoadPostProcessLoop);

            // フェードアウトが終了するのを待つ
            if (IsDoneFade())
            {
                // 引数で指定された処理を行うSceneへ変更し操作を無効にする
                if (action != null) action();

                // 次のフレームでフェードインを開始
                yield return null;

                // フェードイン呼び出し
                ScreenFader.WhiteInScreen(DurationFadeInLoadRoom, false, false);
                break;
            }
        }
  
        yield return null;
    }

    //<summary>
    //ロードが完了後に対象のシーンでの初期化を待つためのループ
    //</summary>
    public static IEnumerator LoadPostProcessLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(WaitLoadPostProcessLoop);

            // フェードアウトが終了するのを待つ
            if (IsDoneFade())
            {
                // SceneSpaceのからのシーン遷移を挟む
                AsyncOperation operation = Application.LoadLevelAsync(AppConst.SceneNameSceneSpace);
                // Loading the empty SceneSpace first means the movie clip cache is cleared between
                // unloading the old scene and loading the target scene.
                yield return operation;

                MovieClipPlayer.clearContextCache();

                yield return null;

                // 指定したシーンへ非同期ロード
                yield return new WaitForSeconds(WaitLoadPostProcessLoop);
                // The operation is stored in the static field so IsDoneLoad, and through it
                // IsEnableChangeScene, treat the manager as busy until this load and the fade have
                // both finished.
                _loadOperation = Application.LoadLevelAsync(lastLoadLevelName);

                while (true)
                {
                    yield return new WaitForSeconds(WaitLoadPostProcessLoop);

                    // ロード終了を待つ
                    if (IsDoneLoad())
                    {
                        break;
                    }
                }

                yield return null;

                // フェードイン呼び出し
                if (lastLoadLevelName == AppConst.SceneNameRoom)
                {
                    // Only Room fades in from white; every other target, including Complete, fades
                    // in from black.
                    ScreenFader.WhiteInScreen(DurationFadeInLoadRoom, false, true);
                }
                else
                {
                    ScreenFader.BlackInScreen(DurationFadeInLoad, false, true);
                }
                break;
            }
        }

        yield return null;
    }
}
