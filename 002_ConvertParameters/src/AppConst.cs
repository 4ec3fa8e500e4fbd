/// <summary>
/// Holds compile-time constants shared across the game: store item IDs, object tags, screen sizes,
/// scene and message-method names, caps and thresholds for combos, catching and timing, and server
/// and link addresses. AppManager.ChangeScene and its scene loads use the scene names.
/// LoadPrefabMarker sends MethodNameInitialize as a message to an existing object. AppServerManager
/// appends its banner and config file names to ImageDir. Because these are const, each value is
/// inlined into the code that uses it when that code compiles.
/// </summary>
public class AppConst {
    /// <summary>
    /// アプリバージョン
    /// </summary>
    public const string AppVersion = "1.0.3";
    /// <summary>
    /// アイテム: ごちそうポイント
    /// </summary>
    public const string ProductIDPayFood = "jp.co.dc.youseiojisan.kan1";
    public const string ProductIDPayFoodSandbox = "jp.co.dc.youseiojisan.kan1";

    public const string TagPrefabMarker = "PrefabMarker";
	public const string TagOjisan = "Ojisan";
	public const string TagObasan = "Obasan";

	// Size
	public const float LargeBgWidth = 640f;
	public const float LargeBgHeight = 1136f;
    /// <summary>
    /// This equals LargeBgWidth divided by LargeBgHeight, 640 / 1136 ≈ 0.5633803, written as a
    /// literal, so it must be updated by hand if either size changes.
    /// </summary>
    public const float LargeBgAspectRatio = 0.5633803f;
    
	public const float GameWidth = 640f;
	public const float GameHeight = 960f;
    /// <summary>
    /// This is the game area's width over height, 640 / 960 ≈ 0.6666667; like the ratio above, it
    /// does not follow the sizes automatically.
    /// </summary>
    public const float GameAspectRatio = 0.6666667f;

    // SaveData
    public const int SaveDataVersion = 1;

    /// <summary>
    /// This is the same hour as TimeTypeStartMorning below (5).
    /// </summary>
    public const int DayStartHour = 5;

    // scene names
    public const string SceneNameTitle = "Title";
    public const string SceneNameOmikuji = "Omikuji";
    public const string SceneNameFusumaList = "FusumaList";
    public const string SceneNameFusumaList2 = "FusumaList2";
    public const string SceneNameRoom = "Room";
    public const string SceneNameBook = "Book";
    public const string SceneNameHelp = "Help";
    public const string SceneNameHowToPlay = "HowToPlay";
    public const string SceneNameSettings = "Settings";
    public const string SceneNameTerms = "Terms";
    public const string SceneNameComplete = "Complete";
    public const string SceneNameSceneSpace = "SceneSpace";
    public const string SceneNameDesignCheckCommonUI = "DesignCheckCommonUI";

    // method names
    public const string MethodNameInitialize = "Initialize";
    /// <summary>
    /// These names are passed as strings, so each must match the receiving method's name exactly; a
    /// mismatch is not caught at compile time.
    /// </summary>
    public const string MethodNameOnClickBtnDialogYes = "OnClickBtnDialogYes";
    public const string MethodNameOnClickBtnDialogOK = "OnClickBtnDialogOK";

    // num
    public const int MaxFusumaListPageNum = 3;
    public const int MaxFusumaList2PageNum = 3;
    /// <summary>
    /// The three room counts rise in steps of 4 (4, 8, 12).
    /// </summary>
    public const int StatusRoomOjisanCountLevel1 = 4;
    public const int StatusRoomOjisanCountLevel2 = 8;
    public const int StatusRoomOjisanCountLevel3 = 12;
    public const int MaxHappyPoint = 9999999;
    public const int MaxCatchPoint = 999999;
    public const int MaxHappyPoint2nd = 9999999;
    public const int MaxCatchPoint2nd = 999999;
    public const int OjisanFirstID = 1;
    public const int MaxOjisanID = 108;
    public const int MaxOjisanOmikujiID = 48;
    public const int MaxOjisan = 24;
    public const int MaxObasan = 24;
    public const int MaxFood = 55;
    public const int MaxRoom = 18;

    // combo
    public const float ComboDurationTime = 5.0f;
    /// <summary>
    /// Within each group below, the count thresholds rise with the level number, for example 6 then
    /// 11 for the point-up levels and 5, 10, 15, 20 for the ComboVC levels.
    /// </summary>
    public const int PointUpComboCountLevel2 = 6;
    public const int PointUpComboCountLevel3 = 11;
    public const int PointUpComboLevel2 = 2;
    public const int PointUpComboLevel3 = 3;
    public const int LightComboCountLevel1 = 2;
    public const int LightComboCountLevel2 = 6;
    public const int LightComboCountLevel3 = 11;
    /// <summary>
    /// A const of enum type is allowed because enum members are compile-time constants; these three
    /// pair with the LightComboCount thresholds of the same level.
    /// </summary>
    public const MovieClipBehaviourUtil.Light LightComboLevel1 = MovieClipBehaviourUtil.Light.LightFireflyType1;
    public const MovieClipBehaviourUtil.Light LightComboLevel2 = MovieClipBehaviourUtil.Light.LightFireflyType2;
    public const MovieClipBehaviourUtil.Light LightComboLevel3 = MovieClipBehaviourUtil.Light.LightFireflyType3;
    public const int ComboVCCountLevel1 = 5;
    public const int ComboVCCountLevel2 = 10;
    public const int ComboVCCountLevel3 = 15;
    public const int ComboVCCountLevel4 = 20;
    public const AudioManager.SE ComboVCLevel1 = AudioManager.SE.setsuzoku_Lv2;
    public const AudioManager.SE ComboVCLevel2 = AudioManager.SE.setsuzoku_Lv3;
    public const AudioManager.SE ComboVCLevel3 = AudioManager.SE.setsuzoku_Lv4;
    public const AudioManager.SE ComboVCLevel4 = AudioManager.SE.setsuzoku_Lv5;
    public const AudioManager.SE ComboVCPremiumLevel4 = AudioManager.SE.setsuzoku_Lv6;

    // catch
    public const int OjisanHealth = 1;
    public const int OjisanRareHealth = 3;
    public const int ObasanHealth = 3;
    public const int ObasanNotGenerateStartHour = 0;
    public const int ObasanNotGenerateEndHour = 8;
    /// <summary>
    /// The three start hours split a day at 5, 12 and 19, and the morning start matches
    /// DayStartHour.
    /// </summary>
    public const int TimeTypeStartMorning = 5;
    public const int TimeTypeStartDaytime = 12;
    public const int TimeTypeStartNight = 19;
    public const int RareOddsUpCountLevel1 = 500;
    public const int RareOddsUpCountLevel2 = 1000;
    public const int RareOddsUpLevel1 = 10;
    public const int RareOddsUpLevel2 = 20;
    /// <summary>
    /// This matches the four OjisanIntervalTimes multipliers below, which fall from 2 to 0.25.
    /// </summary>
    public const int OjisanIntervalSplit = 4;
    public const float OjisanIntervalTimes1 = 2f;
    public const float OjisanIntervalTimes2 = 1f;
    public const float OjisanIntervalTimes3 = 0.75f;
    public const float OjisanIntervalTimes4 = 0.25f;

    // num PaidPoint
    public const int MaxPageNum = 9;
    public const int MaxPageButtonNum = 6;
    public const int BonusSNSPoint = 50;

    public const string FacebookID = "YOUR_FACEBOOK_APP_ID";

    public const string GeneralLinkURL = "http://www.facebook.com/youseiojisan";
    public const string FacebookLinkURL = "http://www.facebook.com/youseiojisan";
    public const string TwitterLinkURL = "http://www.facebook.com/youseiojisan";
    public const string LINELinkURL = "http://www.facebook.com/youseiojisan";
    public const string YouseiOjisanSiteURL = "http://m.facebook.com/youseiojisan";
    /// <summary>
    /// ImageDir is concatenated from this value at compile time, so changing the root also moves
    /// every file AppServerManager fetches.
    /// </summary>
    public const string ServerRoot = "http://cache.example/ojisan/";
    public const string ImageDir = ServerRoot + "img/";
}
