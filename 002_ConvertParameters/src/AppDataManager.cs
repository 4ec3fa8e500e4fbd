/*
 * Holds the game's persistent state in one lazily created instance and maps each field to a key in
 * AppSaveData. The private constructor reads the stored values once, using a fallback for any key
 * never written, and the static accessors then read and change only that in-memory copy until Save
 * writes the fields back and calls AppSaveData.Save. Most values come in pairs, one for the first
 * run and one suffixed 2nd, while per-room values live in one RoomP object per room ID.
 * DeleteAllSaveData wipes storage and drops the instance so the next access reloads fallbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every static method goes through Instance, so the first call to any of them triggers the full
/// load from AppSaveData described in the constructor.
/// </summary>
public class AppDataManager {
	// 各セーブデータのキー
	// デバッグ用アプリケーション速度
	private const string SaveDebugAppSpeed = "debugAppSpeed";
	// アプリ速度の最小値
	private const int MinDebugAppSpeed = 1;
	// アプリ速度の最大値
	private const int MaxDebugAppSpeed = 256;


	// ハッピーポイント
	private const string SaveHappyPoint = "happyPoint";
	// キャッチポイント
	private const string SaveCatchPoint = "catchPoint";
	// ふすま種類リストの最後に表示したページ
	private const string SaveLastPageFusumaList = "lastPageFusumaList";
	// 手帳の最後に表示したページ
	private const string SaveLastPageBook = "lastPageBook";
	// チュートリアルの現在進行状況
	private const string SaveTutorialProgress = "tutorialProgressVer1"; // Ver1.0以降変更無し
	// アプリケーションは起動したか
	private const string SaveIsAppStarted = "isAppStarted";
	// チュートリアルはクリアしたか
	private const string SaveIsCompleteTutorial = "isCompleteTutorial";
	// おじさん図鑑はコンプリートしたか
	private const string SaveIsAllComplete = "isAllComplete";
	// エンディングはもう見たか
	private const string SaveIsFinishedEnding = "isFinishedEnding";
	// 効果音を鳴らすか
	private const string SaveSeEnabled = "seEnabled";
	// bgmを流すか
	private const string SaveBgmEnabled = "bgmEnabled";
	// おじさん捕獲数
	private const string SaveOjisanCount = "ojisanCount";
	// おじさんを図鑑で見たか
	private const string SaveIsOjisanViewed = "isOjisanViewed";
	// 最後にいた部屋
	private const string SaveLastRoomID = "lastRoom";
	// 描画ページ数が次のページに切り替わったか
	private const string SaveIsUnlockNextPageFusumaList = "unlockNextPage";
	// 描画ページ数がプレミアムページに切り替わったか
	private const string SaveIsUnlockPremiumPageFusumaList = "unlockPremiumPage";
	// 最後にたまモン抽選した日付
	private const string SaveLastOmikujiDay = "lastOmikujiDay";
	// 最後にSNSポイントを獲得した日付
	private const string SaveLastSNSPointDay = "lastSNSPointDay";
	// 積みプラン課金精算を開始して良いか true -> 積みプラン課金精算を開始して良い
	private const string SaveIsStackPayCan = "isStackPayCan";
	// どのエリアで遊んでいるか  1: エリア1  2: エリア2
	private const string SaveArea = "isArea";

	// ハッピーポイント（2週目）
	private const string SaveHappyPoint2nd = "happyPoint2nd";
	// キャッチポイント（2週目）
	private const string SaveCatchPoint2nd = "catchPoint2nd";
	// ふすま種類リストの最後に表示したページ（2週目）
	private const string SaveLastPageFusumaList2nd = "lastPageFusumaList2nd";
	// 手帳の最後に表示したページ（2週目）
	private const string SaveLastPageBook2nd = "lastPageBook2nd";
	// チュートリアルの現在進行状況（2週目）
	private const string SaveTutorialProgress2nd = "tutorialProgressVer1_2nd"; // Ver1.0以降変更無し
	// チュートリアルはクリアしたか（2週目）
	private const string SaveIsCompleteTutorial2nd = "isCompleteTutorial2nd";
	// アプリケーションは起動したか（2週目）
	private const string SaveIsAppStarted2nd = "isAppStarted2nd";
	// おじさん図鑑はコンプリートしたか（2週目）
	private const string SaveIsAllComplete2nd = "isAllComplete2nd";
	// エンディングはもう見たか（2週目）
	private const string SaveIsFinishedEnding2nd = "isFinishedEnding2nd";
	// 描画ページ数が次のページに切り替わったか（2週目）
	private const string SaveIsUnlockNextPageFusumaList2nd = "unlockNextPage2nd";
	// 描画ページ数がプレミアムページに切り替わったか（2週目）
	private const string SaveIsUnlockPremiumPageFusumaList2nd = "unlockPremiumPage2nd";
	// 最後にいた部屋（2週目）
	private const string SaveLastRoomID2nd = "lastRoom2nd";


	// 改行文字定義
	private const char Newline = '\n';
	// ディミリタ文字定義（表形式のデータを保存する時など何かを区切るのに使う文字）
	private const char Delimiter = '\t';


	// シングルトン実装
	private static AppDataManager _instance;

	// デバッグ用変数であることをはっきりさせるために変数名に「_debug」をつける。
	// ※以下デバッグ用変数（一部）
	// ゲーム全体の速度倍速変数
	private int _debugAppSpeed;
	// スケールは 0.1以上、2以下
	private float _debugScaleOjisan;
	// デバッグ用BGM変更
	private int _debugBGM;
	// デバッグ用SE変更
	private int _debugSE;
	// デバッグ用SEピッチ変更
	private float _debugSEPitch;


	// ハッピーポイント
	private int _happyPoint;
	// キャッチポイント
	private int _catchPoint;
	// ふすま種類リストの最後に表示したページ
	private int _lastPageFusumaList;
	// 手帳の最後に表示したページ
	private int _lastPageBook;
	// チュートリアルの現在進行状況
	private TutorialManager.Tutorial _tutorialProgress; // Ver1.0以降変更無し
	// アプリケーションは起動したか
	private bool _isAppStarted;
	// チュートリアルはクリアしたか
	private bool _isCompleteTutorial;
	// おじさん図鑑はコンプリートしたか
	private bool _isAllComplete;
	// エンディングはもう見たか
	private bool _isFinishedEnding;
	// 効果音を鳴らすか
	private bool _seEnabled;
	// bgmを流すか
	private bool _bgmEnabled;
	// おじさん捕獲数
	private Dictionary<int, int> _ojisanCount;
	// おじさんを図鑑で見たか
	private Dictionary<int, bool> _isOjisanViewed;
	// 最後にいた部屋
	private RoomData.RoomID _lastRoomID;
	// 描画ページ数が次のページに切り替わったか
	private bool _isUnlockNextPageFusumaList;
	// 描画ページ数がプレミアムページに切り替わったか
	private bool _isUnlockPremiumPageFusumaList;
	// 最後にたまモン抽選した日付
	private string _lastOmikujiDay;
	// 最後にSNSポイントを獲得した日付
	private string _lastSNSPointDay;
	// 積みプラン課金精算を開始して良いか true -> 積みプラン課金精算を開始して良い
	private bool _isStackPayCan;
	// どのエリアで遊んでいるか  1: エリア1  2: エリア2
	private int _area;
	// GetArea()の値
	public static class Area {
		/// <summary>
		/// Names the value 2 that _area holds for the second area; the constructor falls back to 1
		/// when no area was saved, and no constant for that value is declared here.
		/// </summary>
		public const int After = 2;
	}

	// ハッピーポイント（2週目）
	private int _happyPoint2nd;
	// キャッチポイント（2週目）
	private int _catchPoint2nd;
	// ふすま種類リストの最後に表示したページ（2週目）
	private int _lastPageFusumaList2nd;
	// 手帳の最後に表示したページ（2週目）
	private int _lastPageBook2nd;
	// チュートリアルの現在進行状況（2週目）
	private TutorialManager.Tutorial2nd _tutorialProgress2nd;
	// チュートリアルはクリアしたか（2週目）
	private bool _isCompleteTutorial2nd;
	// アプリケーションは起動したか（2週目）
	private bool _isAppStarted2nd;
	// おじさん図鑑はコンプリートしたか（2週目）
	private bool _isAllComplete2nd;
	// エンディングはもう見たか（2週目）
	private bool _isFinishedEnding2nd;
	// 描画ページ数が次のページに切り替わったか（2週目）
	private bool _isUnlockNextPageFusumaList2nd;
	// 描画ページ数がプレミアムページに切り替わったか（2週目）
	private bool _isUnlockPremiumPageFusumaList2nd;
	// 最後にいた部屋（2週目）
	private RoomData.RoomID _lastRoomID2nd;

	// 部屋ごとのパラメータ
	private Dictionary<RoomData.RoomID, RoomP> _roomP;


	// コンストラクタ
	private AppDataManager() {
		// Only this debug value is read from storage; the four below are reset to fixed literals
		// on every construction and Save never writes them, so they last only for the current
		// instance.
		_debugAppSpeed = AppSaveData.GetInt(SaveDebugAppSpeed, MinDebugAppSpeed);
		_debugScaleOjisan = 0.7f;
		_debugBGM = 0;
		_debugSE = 0;
		_debugSEPitch = 1.0f;

		// An unsaved area reads as 1, the first area.
		_area = AppSaveData.GetInt(SaveArea, 1);

		_happyPoint = AppSaveData.GetInt(SaveHappyPoint, 0);
		_happyPoint2nd = AppSaveData.GetInt(SaveHappyPoint2nd, 0);
		_catchPoint = AppSaveData.GetInt(SaveCatchPoint, 0);
		_catchPoint2nd = AppSaveData.GetInt(SaveCatchPoint2nd, 0);
		// Page counters start from 1, not 0, when nothing has been saved.
		_lastPageFusumaList = AppSaveData.GetInt(SaveLastPageFusumaList, 1);
		_lastPageFusumaList2nd = AppSaveData.GetInt(SaveLastPageFusumaList2nd, 1);
		_lastPageBook = AppSaveData.GetInt(SaveLastPageBook, 1);
		_lastPageBook2nd = AppSaveData.GetInt(SaveLastPageBook2nd, 1);
		// Enums are stored as their int values, so an unsaved progress becomes whichever member
		// has value 1, and a saved int is cast back without checking that it is a defined member.
		_tutorialProgress = (TutorialManager.Tutorial)AppSaveData.GetInt(SaveTutorialProgress, 1); // Ver1.0以降変更無し
		_tutorialProgress2nd = (TutorialManager.Tutorial2nd)AppSaveData.GetInt(SaveTutorialProgress2nd, 1);
		_isAppStarted = AppSaveData.GetBool(SaveIsAppStarted, false);
		_isAppStarted2nd = AppSaveData.GetBool(SaveIsAppStarted2nd, false);
		_isCompleteTutorial = AppSaveData.GetBool(SaveIsCompleteTutorial, false);
		_isCompleteTutorial2nd = AppSaveData.GetBool(SaveIsCompleteTutorial2nd, false);
		_isAllComplete = AppSaveData.GetBool(SaveIsAllComplete, false);
		_isAllComplete2nd = AppSaveData.GetBool(SaveIsAllComplete2nd, false);
		_isFinishedEnding = AppSaveData.GetBool(SaveIsFinishedEnding, false);
		_isFinishedEnding2nd = AppSaveData.GetBool(SaveIsFinishedEnding2nd, false);
		// Sound effects and music are on by default; every other flag here defaults to false.
		_seEnabled = AppSaveData.GetBool(SaveSeEnabled, true);
		_bgmEnabled = AppSaveData.GetBool(SaveBgmEnabled, true);
		_ojisanCount = new Dictionary<int, int>();
		_isOjisanViewed = new Dictionary<int, bool>();
		// Both dictionaries get an entry for every ID from OjisanFirstID to MaxOjisanID inclusive,
		// so lookups in that range never miss; each ID has its own key, e.g. ID 5 reads
		// ojisanCount_5 and isOjisanViewed_5.
		for (int i = AppConst.OjisanFirstID; i <= AppConst.MaxOjisanID; i++) {
			// 未捕獲ならキーが無いため、大丈夫なように初期値はdefaultでキーを用意する
			_ojisanCount[i] = AppSaveData.GetInt(GetKeyTreeOne(SaveOjisanCount, i), default(int)); // 0
			_isOjisanViewed[i] = AppSaveData.GetBool(GetKeyTreeOne(SaveIsOjisanViewed, i), default(bool)); // false
		}
		// Each run has its own fallback room, Room_1 for the first and Room_2nd for the second.
		_lastRoomID = (RoomData.RoomID)AppSaveData.GetInt(SaveLastRoomID, (int)RoomData.RoomID.Room_1);
		_lastRoomID2nd = (RoomData.RoomID)AppSaveData.GetInt(SaveLastRoomID2nd, (int)RoomData.RoomID.Room_2nd);
		_isUnlockNextPageFusumaList = AppSaveData.GetBool(SaveIsUnlockNextPageFusumaList, false);
		_isUnlockNextPageFusumaList2nd = AppSaveData.GetBool(SaveIsUnlockNextPageFusumaList2nd, false);
		_isUnlockPremiumPageFusumaList = AppSaveData.GetBool(SaveIsUnlockPremiumPageFusumaList, false);
		_isUnlockPremiumPageFusumaList2nd = AppSaveData.GetBool(SaveIsUnlockPremiumPageFusumaList2nd, false);
		// Both dates are kept as opaque strings; an unsaved one is empty and this class never
		// parses or compares it.
		_lastOmikujiDay = AppSaveData.GetString(SaveLastOmikujiDay, string.Empty);
		_lastSNSPointDay = AppSaveData.GetString(SaveLastSNSPointDay, string.Empty);
		_isStackPayCan = AppSaveData.GetBool(SaveIsStackPayCan, false);
		// 部屋ごとのデータ
		_roomP = new Dictionary<RoomData.RoomID, RoomP>();
		// Walks every member of RoomData.RoomID except None, so _roomP holds exactly those rooms;
		// any room accessor below passed None, or an int cast to a non-member, throws
		// KeyNotFoundException from the dictionary indexer.
		foreach (RoomData.RoomID room in Enum.GetValues(typeof(RoomData.RoomID))) {
			if (room == RoomData.RoomID.None) continue; // 無しはスキップ
			var roomID = (int)room;
			_roomP[room] = new RoomP(); // ここでRoomP型のインスタンスを作る
			// roomOjisanID is the counter AddRoomOjisan advances; it starts at 1 for a room with
			// nothing saved.
			_roomP[room].roomOjisanID = AppSaveData.GetInt(GetKeyTreeOne("roomP_rOjisanID", roomID), 1);
			// Both collections are rebuilt from single tab and newline separated strings; see
			// LoadRoomPRoomOjisans for how malformed lines are handled.
			_roomP[room].roomOjisans = LoadRoomPRoomOjisans(room);
			_roomP[room].roomObasans = LoadRoomPRoomObasans(room);
			var isUnlock = false;
			// IDs from Room_2nd through Room_2nd_18 inclusive use the 2nd thresholds from
			// Param.room and every other room uses the first-run ones, so this test depends on the
			// second-run rooms having contiguous enum values.
			if (roomID >= (int)RoomData.RoomID.Room_2nd && roomID <= (int)RoomData.RoomID.Room_2nd_18) { // 2週目の部屋
				// A room whose happy and catch thresholds are both zero or below starts unlocked;
				// e.g. thresholds 0 and 0 give true, while 0 and 10 give false.
				if (Param.room[room].unlockHappyPoint2nd <= 0 && Param.room[room].unlockCatchPoint2nd <= 0) { // 解放条件が0だったら最初から解放
					isUnlock = true;
				}
			} else { // 1週目の部屋
				if (Param.room[room].unlockHappyPoint <= 0 && Param.room[room].unlockCatchPoint <= 0) { // 解放条件が0だったら最初から解放
					isUnlock = true;
				}
			}
			// The computed isUnlock is only the fallback; once Save has written roomP_isUnlock for
			// a room, the stored flag wins, so later changes to the thresholds in Param do not
			// alter that room's state in existing saves.
			_roomP[room].isUnlock = AppSaveData.GetBool(GetKeyTreeOne("roomP_isUnlock", roomID), isUnlock);
			_roomP[room].isFinishedComplete = AppSaveData.GetBool(GetKeyTreeOne("roomP_isFinishedComplete", roomID), false);
			// lastFood falls back to the FoodID member with value 0, and the counters and
			// timestamps below fall back to 0, the same values their Clear methods reset to.
			_roomP[room].lastFood = (FoodData.FoodID)AppSaveData.GetInt(GetKeyTreeOne("roomP_lastFood", roomID), 0);
			_roomP[room].ojisanCountAfterFood = AppSaveData.GetInt(GetKeyTreeOne("roomP_ojisanCountAfterFood", roomID), 0);
			_roomP[room].ojisanRareCountAfterFood = AppSaveData.GetInt(GetKeyTreeOne("roomP_ojisanRareCountAfterFood", roomID), 0);
			_roomP[room].obasanCountAfterFood = AppSaveData.GetInt(GetKeyTreeOne("roomP_obasanCountAfterFood", roomID), 0);
			_roomP[room].lastFoodTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_lastFoodTime", roomID), 0L);
			_roomP[room].lastOjisanTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_lastOjisanTime", roomID), 0L);
			_roomP[room].lastObasanTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_lastObasanTime", roomID), 0L);
			_roomP[room].lastRemoveObasanTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_lastRemoveObasanTime", roomID), 0L);
			_roomP[room].lastFusumaClosedTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_lastFusumaClosedTime", roomID), 0L);
			_roomP[room].elapsedFusumaOpenedTimestamp = AppSaveData.GetLong(GetKeyTreeOne("roomP_elapsedFusumaOpenedTime", roomID), 0L);
		}
	}

	// インスタンスがnullの場合は生成する
	public static AppDataManager Instance {
		get {
			// The constructor is private, so this is the only place an instance is built; after
			// DeleteAllSaveData sets _instance to null, the next access builds a fresh one from
			// the now empty storage.
			if (_instance == null) {
				_instance = new AppDataManager();
			}
			return _instance;
		}
	}

	// ゲームの状態を保存するときに呼ぶ
	public static void Save() {
		// debug
		if (DebugManager.IsDebug()) {
			// The debug speed is written only in debug builds; otherwise the previously stored
			// value is left untouched.
			AppSaveData.SetInt(SaveDebugAppSpeed, Instance._debugAppSpeed); // デバッグ用アプリケーション速度
		}
		// その他
		// どのエリアで遊んでいるか
		AppSaveData.SetInt(SaveArea, Instance._area);
		// Each field is written under the same key the constructor reads it from, so a key renamed
		// in one place must be renamed in both.
		AppSaveData.SetInt(SaveHappyPoint, Instance._happyPoint); // ハッピーポイント
		AppSaveData.SetInt(SaveHappyPoint2nd, Instance._happyPoint2nd); // ハッピーポイント（2周目）
		AppSaveData.SetInt(SaveCatchPoint, Instance._catchPoint); // キャッチポイント
		AppSaveData.SetInt(SaveCatchPoint2nd, Instance._catchPoint2nd); // キャッチポイント（2周目）
		AppSaveData.SetInt(SaveLastPageFusumaList, Instance._lastPageFusumaList); // ふすま種類リストの最後に表示したページ
		AppSaveData.SetInt(SaveLastPageFusumaList2nd, Instance._lastPageFusumaList2nd); // ふすま種類リストの最後に表示したページ（2周目）
		AppSaveData.SetInt(SaveLastPageBook, Instance._lastPageBook); // 手帳の最後に表示したページ
		AppSaveData.SetInt(SaveLastPageBook2nd, Instance._lastPageBook2nd); // 手帳の最後に表示したページ（2周目）
		// Enums go back to storage as ints, matching the casts in the constructor.
		AppSaveData.SetInt(SaveTutorialProgress, (int)Instance._tutorialProgress); // チュートリアルの現在進行状況 // Ver1.0以降変更無し
		AppSaveData.SetInt(SaveTutorialProgress2nd, (int)Instance._tutorialProgress2nd); // チュートリアルの現在進行状況（2周目）
		AppSaveData.SetBool(SaveIsAppStarted, Instance._isAppStarted); // アプリケーションは起動したか
		AppSaveData.SetBool(SaveIsAppStarted2nd, Instance._isAppStarted2nd); // アプリケーションは起動したか（2周目）
		AppSaveData.SetBool(SaveIsCompleteTutorial, Instance._isCompleteTutorial); // チュートリアルはクリアしたか
		AppSaveData.SetBool(SaveIsCompleteTutorial2nd, Instance._isCompleteTutorial2nd); // チュートリアルはクリアしたか（2周目）
		AppSaveData.SetBool(SaveIsAllComplete, Instance._isAllComplete); // おじさん図鑑はコンプリートしたか
		AppSaveData.SetBool(SaveIsAllComplete2nd, Instance._isAllComplete2nd); // おじさん図鑑はコンプリートしたか（2周目）
		AppSaveData.SetBool(SaveIsFinishedEnding, Instance._isFinishedEnding); // エンディングはもう見たか
		AppSaveData.SetBool(SaveIsFinishedEnding2nd, Instance._isFinishedEnding2nd); // エンディングはもう見たか（2周目）
		AppSaveData.SetBool(SaveSeEnabled, Instance._seEnabled); // 効果音を鳴らすか
		AppSaveData.SetBool(SaveBgmEnabled, Instance._bgmEnabled); // bgmを流すか
		// Only IDs in the OjisanFirstID to MaxOjisanID range are written; an ID counted by
		// CountUpOjisan outside that range exists in memory for this session but has no stored
		// key.
		for (int i = AppConst.OjisanFirstID; i <= AppConst.MaxOjisanID; i++) {
			if (Instance._ojisanCount.ContainsKey(i)) {
				AppSaveData.SetInt(GetKeyTreeOne(SaveOjisanCount, i), Instance._ojisanCount[i]); // おじさん捕獲数
			}
			if (Instance._isOjisanViewed.ContainsKey(i)) {
				AppSaveData.SetBool(GetKeyTreeOne(SaveIsOjisanViewed, i), Instance._isOjisanViewed[i]); // おじさんを図鑑で見たか
			}
		}
		AppSaveData.SetInt(SaveLastRoomID, (int)Instance._lastRoomID); // 最後にいた部屋
		AppSaveData.SetInt(SaveLastRoomID2nd, (int)Instance._lastRoomID2nd); // 最後にいた部屋（2周目）
		AppSaveData.SetBool(SaveIsUnlockNextPageFusumaList, Instance._isUnlockNextPageFusumaList); // 描画ページ数が次のページに切り替わったか
		AppSaveData.SetBool(SaveIsUnlockNextPageFusumaList2nd, Instance._isUnlockNextPageFusumaList2nd); // 描画ページ数が次のページに切り替わったか（2周目）
		AppSaveData.SetBool(SaveIsUnlockPremiumPageFusumaList, Instance._isUnlockPremiumPageFusumaList); // 描画ページ数がプレミアムページに切り替わったか
		AppSaveData.SetBool(SaveIsUnlockPremiumPageFusumaList2nd, Instance._isUnlockPremiumPageFusumaList2nd); // 描画ページ数がプレミアムページに切り替わったか（2周目）
		AppSaveData.SetString(SaveLastOmikujiDay, Instance._lastOmikujiDay); // 最後にたまモン抽選した日付
		AppSaveData.SetString(SaveLastSNSPointDay, Instance._lastSNSPointDay); // 最後にSNSポイントを獲得した日付
		// 部屋ごとのデータ
		foreach (RoomData.RoomID room in Enum.GetValues(typeof(RoomData.RoomID))) {
			if (room == RoomData.RoomID.None) continue; // 無しはスキップ
			var roomID = (int)room;
			AppSaveData.SetInt(GetKeyTreeOne("roomP_rOjisanID", roomID), Instance._roomP[room].roomOjisanID);
			// The two collections are flattened into one string each; the string format is defined
			// by these two methods and read back by the matching Load methods.
			SaveRoomPRoomOjisans(room);
			SaveRoomPRoomObasans(room);
			AppSaveData.SetBool(GetKeyTreeOne("roomP_isUnlock", roomID), Instance._roomP[room].isUnlock);
			AppSaveData.SetBool(GetKeyTreeOne("roomP_isFinishedComplete", roomID), Instance._roomP[room].isFinishedComplete);
			AppSaveData.SetInt(GetKeyTreeOne("roomP_lastFood", roomID), (int)Instance._roomP[room].lastFood);
			AppSaveData.SetInt(GetKeyTreeOne("roomP_ojisanCountAfterFood", roomID), Instance._roomP[room].ojisanCountAfterFood);
			AppSaveData.SetInt(GetKeyTreeOne("roomP_ojisanRareCountAfterFood", roomID), Instance._roomP[room].ojisanRareCountAfterFood);
			AppSaveData.SetInt(GetKeyTreeOne("roomP_obasanCountAfterFood", roomID), Instance._roomP[room].obasanCountAfterFood);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_lastFoodTime", roomID), Instance._roomP[room].lastFoodTimestamp);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_lastOjisanTime", roomID), Instance._roomP[room].lastOjisanTimestamp);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_lastObasanTime", roomID), Instance._roomP[room].lastObasanTimestamp);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_lastRemoveObasanTime", roomID), Instance._roomP[room].lastRemoveObasanTimestamp);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_lastFusumaClosedTime", roomID), Instance._roomP[room].lastFusumaClosedTimestamp);
			AppSaveData.SetLong(GetKeyTreeOne("roomP_elapsedFusumaOpenedTime", roomID), Instance._roomP[room].elapsedFusumaOpenedTimestamp);
		}
		// Called once, after all the Set calls above.
		AppSaveData.Save();
	}

	// セーブデータを初期化する
	public static void DeleteAllSaveData() {
		// アプリケーションデータを全て削除する
		AppSaveData.DeleteAll();
		// シングルトンインスタンスをnullにする
		// ※シングルトンが残っていると古い値で動くので強制的にnullにしてあげる必要がある
		_instance = null;
	}

	// 木の深さが1の場合のキーを作る
	public static string GetKeyTreeOne(string key, int tree1) {
		// Joins the key and the number with an underscore, e.g. ("roomP_isUnlock", 3) gives
		// "roomP_isUnlock_3".
		return key + "_" + tree1;
	}

	// キーを（キー名）_（木1）_（木2）の順番で作る
	public static string GetKeyTreeTwo(string key, int tree1, int tree2) {
		// Same scheme with two levels, e.g. ("key", 1, 2) gives "key_1_2".
		return key + "_" + tree1 + "_" + tree2;
	}


	#region debug
	// デバッグ用アプリケーション速度を取得する
	public static int GetDebugAppSpeed() {
		// After a restart this is the value last saved in a debug build, or 1 if none was saved.
		return Instance._debugAppSpeed;
	}

	// デバッグ用アプリケーション速度を2倍にする
	// 元の値が2の場合は、2 * 2で4になる
	public static void DoubleDebugAppSpeed() {
		// Example: 128 becomes 256 and is kept; at 256 the product 512 exceeds MaxDebugAppSpeed,
		// so the call returns and the value stays 256. Starting from 1 the cap is reached after
		// eight calls.
		int doubleAppSpeed = Instance._debugAppSpeed * 2;
		// デバッグ用アプリケーション速度の最大値は256とする
		if (doubleAppSpeed > MaxDebugAppSpeed) {
			return;
		}
		Instance._debugAppSpeed = doubleAppSpeed;
	}

	// デバッグ用アプリケーション速度を初期化する
	// アプリケーションの速度は1にする
	public static void InitializeDebugAppSpeed() {
		// Resets only the in-memory value; it reaches storage through Save, and only in a debug
		// build.
		Instance._debugAppSpeed = MinDebugAppSpeed;
	}

	public static float GetDebugScaleOjisan() {
		return Instance._debugScaleOjisan;
	}

	public static void AddDebugScaleOjisan(float addVal) {
		// Works in whole tenths so repeated float additions do not drift: 0.7 plus 0.1 gives 7 + 1
		// = 8 tenths, exactly 0.8. addVal is rounded to the nearest tenth before being added.
		int tenths = Mathf.RoundToInt(Instance._debugScaleOjisan * 10.0f) + Mathf.RoundToInt(addVal * 10.0f);
		float newScale = tenths / 10.0f;
		// A step that would leave the range 0.1 to 2.0 inclusive is ignored rather than clamped;
		// from 2.0, adding 0.1 gives 2.1 and the scale stays 2.0.
		if (newScale < 0.1f || 2.0f < newScale) return;
		Instance._debugScaleOjisan = newScale;
	}

	public static int GetDebugBGM() { // デバッグ用BGM変更
		return Instance._debugBGM;
	}

	public static void SetDebugBGM(int bgm) {
		// Stored only in memory with no range check; the same holds for the SE and pitch setters
		// below.
		Instance._debugBGM = bgm;
	}

	public static int GetDebugSE() { // デバッグ用SE変更
		return Instance._debugSE;
	}

	public static void SetDebugSE(int se) {
		Instance._debugSE = se;
	}

	public static float GetDebugSEPitch() { // デバッグ用SEピッチ変更
		return Instance._debugSEPitch;
	}

	public static void SetDebugSEPitch(float sepitch) {
		Instance._debugSEPitch = sepitch;
	}
	#endregion

	// RoomPのroomOjisans
	public static void SaveRoomPRoomOjisans(RoomData.RoomID roomID) {
		// 部屋IDを取得
		var doroboID = (int)roomID;
		// おじさん管理番号は複数登録することがあるので、Saveで連結して1つのテキストにまとめる
		string text = string.Empty; // 管理番号(タブ)おじさんID(改行)管理番号(タブ)おじさんID...の順番で連結する
		// Each pair becomes one line of key, tab, value, with a newline between lines and none at
		// the end; e.g. entries 3 to 12 and 4 to 7 give "3\t12\n4\t7". An empty dictionary writes
		// an empty string. The characters used here must match Newline and Delimiter, which
		// LoadRoomPRoomOjisans splits on.
		foreach (KeyValuePair<int, int> rOjisan in Instance._roomP[roomID].roomOjisans) {
			if (text != string.Empty) text += '\n';
			text += rOjisan.Key + "\t" + rOjisan.Value; // 管理番号 タブ おじさんID
		}
		// 保存する
		AppSaveData.SetString(GetKeyTreeOne("roomP_rOjisans", doroboID), text);
	}

	// RoomPのroomOjisans
	public static Dictionary<int, int> LoadRoomPRoomOjisans(RoomData.RoomID roomID) {
		var rOjisans = new Dictionary<int, int>();
		var doroboID = (int)roomID;
		// ロードする
		string text = AppSaveData.GetString(GetKeyTreeOne("roomP_rOjisans", doroboID), string.Empty);
		// An empty or unsaved string splits into a single empty line, which the length check
		// drops, so the result is an empty dictionary.
		string[] lineSplits = text.Split(Newline);
		foreach (var line in lineSplits) {
			// Lines with fewer than two fields are dropped; any fields after the second are
			// ignored.
			string[] valSplits = line.Split(Delimiter);
			// 数値データの不備
			if (valSplits.Length < 2) {
				continue;
			}
			// 数値変換に失敗した場合はスキップする
			int 管理番号, おじさんID;
			// A line whose numbers fail to parse is skipped without a warning; if a key appears
			// twice, the later line's value is kept.
			if (!int.TryParse(valSplits[0], out 管理番号) || !int.TryParse(valSplits[1], out おじさんID)) {
				continue;
			}
			rOjisans[管理番号] = おじさんID;
		}
		return rOjisans;
	}

	// RoomPのroomObasans
	public static void SaveRoomPRoomObasans(RoomData.RoomID roomID) {
		// 部屋IDを取得
		var doroboID = (int)roomID;
		// おばさん管理番号は複数登録することがあるので、Saveで連結して1つのテキストにまとめる
		string text = string.Empty; // 管理番号(タブ)おばさんID(改行)管理番号(タブ)おばさんID...の順番で連結する
		// Same format as the ojisan list, with each ObasanID written as its int value.
		foreach (KeyValuePair<int, ObasanData.ObasanID> rObasan in Instance._roomP[roomID].roomObasans) {
			if (text != string.Empty) text += '\n';
			text += rObasan.Key + "\t" + (int)rObasan.Value; // 管理番号 タブ おばさんID
		}
		// 保存する
		AppSaveData.SetString(GetKeyTreeOne("roomP_rObasans", doroboID), text);
	}

	// RoomPのroomObasans
	public static Dictionary<int, ObasanData.ObasanID> LoadRoomPRoomObasans(RoomData.RoomID roomID) {
		var rObasans = new Dictionary<int, ObasanData.ObasanID>();
		var doroboID = (int)roomID;
		// ロードする
		string text = AppSaveData.GetString(GetKeyTreeOne("roomP_rObasans", doroboID), string.Empty);
		// Parsing follows LoadRoomPRoomOjisans: an empty string yields an empty dictionary and bad
		// or short lines are skipped.
		string[] lineSplits = text.Split(Newline);
		foreach (var line in lineSplits) {
			string[] valSplits = line.Split(Delimiter);
			// 数値データの不備
			if (valSplits.Length < 2) {
				continue;
			}
			// 数値変換に失敗した場合はスキップする
			int 管理番号, おばさんID;
			if (!int.TryParse(valSplits[0], out 管理番号) || !int.TryParse(valSplits[1], out おばさんID)) {
				continue;
			}
			// The parsed int is cast to ObasanID without checking that it is a defined member.
			rObasans[管理番号] = (ObasanData.ObasanID)おばさんID;
		}
		return rObasans;
	}

	// ハッピーポイントを取得する
	public static int GetHappyPoint() {
		return Instance._happyPoint;
	}

	// ハッピーポイントを増加さる
	public static void AddHappyPoint(int addPoint, bool isRedisplay = true) {
		// Only the upper bound applies: the sum is capped at MaxHappyPoint, e.g. 95 + 10 with a
		// cap of 100 stores 100. A negative addPoint lowers the total with no floor at zero.
		int setPoint = Instance._happyPoint + addPoint;
		if (setPoint > AppConst.MaxHappyPoint) {
			setPoint = AppConst.MaxHappyPoint;
		}
		Instance._happyPoint = setPoint;
		// Passing false skips the header refresh; the value is stored either way.
		if (isRedisplay) GUIHeaderManager.RedisplayHappyPoint();
	}

	// ハッピーポイントを減少させる
	public static void ExpendHappyPoint(int expendPoint) {
		// ハッピーポイントを減らす
		Instance._happyPoint -= expendPoint;
		// 万が一負の値になったら0に戻す
		if (Instance._happyPoint < 0) {
			// Clamps to zero and logs a warning, e.g. 30 minus 50 leaves 0. The header is
			// refreshed whether or not clamping happened.
			Instance._happyPoint = 0;
			Debug.LogWarning("ハッピーポイントの値が不正です");
		}
		GUIHeaderManager.RedisplayHappyPoint();
	}

	// キャッチポイントを取得する
	public static int GetCatchPoint() {
		return Instance._catchPoint;
	}

	// キャッチポイントを増加さる
	public static void AddCatchPoint(int addPoint, bool isRedisplay = true) {
		// Same capping rule as AddHappyPoint, against MaxCatchPoint; no method here lowers the
		// catch point.
		int setPoint = Instance._catchPoint + addPoint;
		if (setPoint > AppConst.MaxCatchPoint) {
			setPoint = AppConst.MaxCatchPoint;
		}
		Instance._catchPoint = setPoint;
		if (isRedisplay) GUIHeaderManager.RedisplayCatchPoint();
	}

	// ハッピーポイントを取得する（2週目）
	public static int GetHappyPoint2nd() {
		return Instance._happyPoint2nd;
	}

	// ハッピーポイントを増加さる（2週目）
	public static void AddHappyPoint2nd(int addPoint, bool isRedisplay = true) {
		int setPoint = Instance._happyPoint2nd + addPoint;
		if (setPoint > AppConst.MaxHappyPoint2nd) {
			setPoint = AppConst.MaxHappyPoint2nd;
		}
		Instance._happyPoint2nd = setPoint;
		// The second-run total triggers the same RedisplayHappyPoint call as the first-run one;
		// which value the header shows is decided there.
		if (isRedisplay) GUIHeaderManager.RedisplayHappyPoint();
	}

	// ハッピーポイントを減少させる（2週目）
	public static void ExpendHappyPoint2nd(int expendPoint) {
		// ハッピーポイントを減らす
		Instance._happyPoint2nd -= expendPoint;
		// 万が一負の値になったら0に戻す
		if (Instance._happyPoint2nd < 0) {
			// Same zero clamp and warning as ExpendHappyPoint, applied to the second-run total.
			Instance._happyPoint2nd = 0;
			Debug.LogWarning("ハッピーポイント（2週目）の値が不正です");
		}
		GUIHeaderManager.RedisplayHappyPoint();
	}

	// キャッチポイントを取得する（2週目）
	public static int GetCatchPoint2nd() {
		return Instance._catchPoint2nd;
	}

	// キャッチポイントを増加さる（2週目）
	public static void AddCatchPoint2nd(int addPoint, bool isRedisplay = true) {
		int setPoint = Instance._catchPoint2nd + addPoint;
		// Caps at MaxCatchPoint2nd and refreshes through the same RedisplayCatchPoint as the first
		// run.
		if (setPoint > AppConst.MaxCatchPoint2nd) {
			setPoint = AppConst.MaxCatchPoint2nd;
		}
		Instance._catchPoint2nd = setPoint;
		if (isRedisplay) GUIHeaderManager.RedisplayCatchPoint();
	}

	// ふすま種類リストの最後に表示したページを取得する
	public static int GetLastPageFusumaList() {
		return Instance._lastPageFusumaList;
	}

	// ふすま種類リストの最後に表示したページを記録する
	public static void SetLastPageFusumaList(int lastPage) {
		// The page is stored as given with no range check; the page setters below behave the same
		// way.
		Instance._lastPageFusumaList = lastPage;
	}

	// 手帳の最後に表示したページを取得する
	public static int GetLastPageBook() {
		return Instance._lastPageBook;
	}

	// 手帳の最後に表示したページを記録する
	public static void SetLastPageBook(int lastPage) {
		Instance._lastPageBook = lastPage;
	}

	// ふすま種類リストの最後に表示したページを取得する（2週目）
	public static int GetLastPageFusumaList2nd() {
		return Instance._lastPageFusumaList2nd;
	}

	// ふすま種類リストの最後に表示したページを記録する（2週目）
	public static void SetLastPageFusumaList2nd(int lastPage) {
		Instance._lastPageFusumaList2nd = lastPage;
	}

	// 手帳の最後に表示したページを取得する（2週目）
	public static int GetLastPageBook2nd() {
		return Instance._lastPageBook2nd;
	}

	// 手帳の最後に表示したページを記録する（2週目）
	public static void SetLastPageBook2nd(int lastPage) {
		Instance._lastPageBook2nd = lastPage;
	}

	// チュートリアルの現在進行状況 // Ver1.0以降変更無し
	public static TutorialManager.Tutorial GetTutorialProgress() {
		return Instance._tutorialProgress;
	}

	// チュートリアルの現在進行状況 // Ver1.0以降変更無し
	public static void SetTutorialProgress(TutorialManager.Tutorial tutorial) {
		// Takes effect in storage only on the next Save.
		Instance._tutorialProgress = tutorial;
	}

	// チュートリアルの現在進行状況（2週目）
	public static TutorialManager.Tutorial2nd GetTutorialProgress2nd() {
		return Instance._tutorialProgress2nd;
	}

	// チュートリアルの現在進行状況（2周目）
	public static void SetTutorialProgress2nd(TutorialManager.Tutorial2nd tutorial) {
		Instance._tutorialProgress2nd = tutorial;
	}

	// アプリケーションは起動したか
	public static bool IsAppStarted() {
		return Instance._isAppStarted;
	}

	// アプリケーションは起動したか
	public static void SetIsAppStarted(bool isStarted) {
		// Like the other flag setters, this changes only memory until Save runs.
		Instance._isAppStarted = isStarted;
	}
	// アプリケーションは起動したか（2周目）
	public static bool IsAppStarted2nd() {
		return Instance._isAppStarted2nd;
	}

	// アプリケーションは起動したか（2周目）
	public static void SetIsAppStarted2nd(bool isStarted2nd) {
		Instance._isAppStarted2nd = isStarted2nd;
	}

	// チュートリアルはクリアしたか
	public static bool IsCompleteTutorial() {
		return Instance._isCompleteTutorial;
	}

	// チュートリアルはクリアしたか
	public static void SetIsCompleteTutorial(bool isComp) {
		Instance._isCompleteTutorial = isComp;
	}

	// チュートリアルはクリアしたか（2週目）
	public static bool IsCompleteTutorial2nd() {
		return Instance._isCompleteTutorial2nd;
	}

	// チュートリアルはクリアしたか（2週目）
	public static void SetIsCompleteTutorial2nd(bool isComp) {
		Instance._isCompleteTutorial2nd = isComp;
	}

	// おじさん図鑑はコンプリートしたか
	public static bool IsAllComplete() {
		return Instance._isAllComplete;
	}

	// おじさん図鑑はコンプリートしたか
	public static void SetIsAllComplete(bool isComp) {
		Instance._isAllComplete = isComp;
	}
	// おじさん図鑑はコンプリートしたか（2週目）
	public static bool IsAllComplete2nd() {
		return Instance._isAllComplete2nd;
	}

	// おじさん図鑑はコンプリートしたか（2週目）
	public static void SetIsAllComplete2nd(bool isComp) {
		Instance._isAllComplete2nd = isComp;
	}

	// エンディングはもう見たか
	public static bool IsFinishedEnding() {
		return Instance._isFinishedEnding;
	}

	// エンディングはもう見たか
	public static void SetIsFinishedEnding(bool isFinished) {
		Instance._isFinishedEnding = isFinished;
	}

	// エンディングはもう見たか（2周目）
	public static bool IsFinishedEnding2nd() {
		return Instance._isFinishedEnding2nd;
	}

	// エンディングはもう見たか（2周目）
	public static void SetIsFinishedEnding2nd(bool isFinished2nd) {
		Instance._isFinishedEnding2nd = isFinished2nd;
	}

	// 効果音を鳴らすか
	public static bool IsSeEnabled() {
		return Instance._seEnabled;
	}

	// 効果音を鳴らすか
	public static void SetSeEnabled(bool enable) {
		Instance._seEnabled = enable;
	}

	// bgmを流すか
	public static bool IsBgmEnabled() {
		return Instance._bgmEnabled;
	}

	// bgmを流すか
	public static void SetBgmEnabled(bool enable) {
		Instance._bgmEnabled = enable;
	}

	// おじさん捕獲数を取得する
	public static int GetOjisanCount(int ojisanID) {
		// An ID without an entry reads as 0 instead of throwing, so IDs outside the preloaded
		// range are safe to query here.
		if (!Instance._ojisanCount.ContainsKey(ojisanID)) {
			return default(int); // 0
		}
		return Instance._ojisanCount[ojisanID];
	}

	// おじさんを捕獲したか
	public static bool IsCaughtOjisan(int ojisanID) {
		if (!Instance._ojisanCount.ContainsKey(ojisanID)) {
			return default(bool); // false
		}
		// Caught means a count above zero; an entry present at 0 counts as not caught.
		if (Instance._ojisanCount[ojisanID] > 0) {
			return true;
		}
		return false;
	}

	// おじさん捕獲数をカウントアップさせる
	public static void CountUpOjisan(int ojisanID) {
		// Creates the entry at 0 first, so an ID never seen before ends at 1 after this call.
		if (!Instance._ojisanCount.ContainsKey(ojisanID)) {
			Instance._ojisanCount[ojisanID] = default(int); // 0
		}
		Instance._ojisanCount[ojisanID]++;
	}

	// おじさんを図鑑で見たかを取得する
	public static bool IsOjisanViewed(int ojisanID) {
		if (!Instance._isOjisanViewed.ContainsKey(ojisanID)) {
			return default(bool); // false
		}
		return Instance._isOjisanViewed[ojisanID];
	}

	// おじさんを図鑑で見たかをセットする
	public static void SetIsOjisanViewed(int ojisanID, bool isViewed) {
		// The indexer adds the entry if missing or overwrites it, so no ContainsKey check is
		// needed here.
		Instance._isOjisanViewed[ojisanID] = isViewed;
	}

	// 最後にいた部屋を取得する
	public static RoomData.RoomID GetLastRoomID() {
		return Instance._lastRoomID;
	}

	// 最後にいた部屋をセットする
	public static void SetLastRoomID(RoomData.RoomID roomID) {
		Instance._lastRoomID = roomID;
	}

	// 描画ページ数が次のページに切り替わったかを取得する
	public static bool GetUnlockNextPageFusumaList() {
		return Instance._isUnlockNextPageFusumaList;
	}

	// 描画ページ数が次のページに切り替わったかをセットする
	public static void SetUnlockNextPageFusumaList(bool isUnlock) {
		Instance._isUnlockNextPageFusumaList = isUnlock;
	}

	// 描画ページ数が次のページに切り替わったかを取得する（2週目）
	public static bool GetUnlockNextPageFusumaList2nd() {
		return Instance._isUnlockNextPageFusumaList2nd;
	}

	// 描画ページ数が次のページに切り替わったかをセットする（2週目）
	public static void SetUnlockNextPageFusumaList2nd(bool isUnlock) {
		Instance._isUnlockNextPageFusumaList2nd = isUnlock;
	}

	// 描画ページ数がプレミアムページに切り替わったかを取得する
	public static bool GetUnlockPremiumPageFusumaList() {
		return Instance._isUnlockPremiumPageFusumaList;
	}

	// 描画ページ数がプレミアムページに切り替わったかをセットする
	public static void SetUnlockPremiumPageFusumaList(bool isUnlock) {
		Instance._isUnlockPremiumPageFusumaList = isUnlock;
	}

	// 最後にたまモン抽選した日付を取得する
	public static string GetLastOmikujiDay() {
		// Returned exactly as stored; an unsaved value is an empty string.
		return Instance._lastOmikujiDay;
	}

	// 最後にたまモン抽選した日付をセットする
	public static void SetLastOmikujiDay(string day) {
		Instance._lastOmikujiDay = day;
	}

	// 最後にSNSポイントを獲得した日付を取得する
	public static string GetLastSNSPointDay() {
		return Instance._lastSNSPointDay;
	}

	// 最後にSNSポイントを獲得した日付をセットする
	public static void SetLastSNSPointDay(string day) {
		Instance._lastSNSPointDay = day;
	}

	// 次に使う部屋おじさん管理番号を取得する
	public static int GetRoomOjisanID(RoomData.RoomID roomID) {
		// This is the counter AddRoomOjisan advances after each registration, not the number of
		// ojisans currently in the room.
		return Instance._roomP[roomID].roomOjisanID;
	}

	// 部屋おじさん数を取得する
	public static int GetRoomOjisanCount(RoomData.RoomID roomID) {
		// Counts the entries currently held; it can differ from the counter above after deletions
		// or a clear.
		return Instance._roomP[roomID].roomOjisans.Count;
	}

	// 部屋おばさん数を取得する
	public static int GetRoomObasanCount(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].roomObasans.Count;
	}

	// 部屋おじさんを取得する
	public static int GetRoomOjisan(RoomData.RoomID roomID, int roomOjisanID) {
		// An unknown number logs a warning and returns 0, which a caller cannot tell apart from a
		// stored ojisan ID of 0.
		if (!Instance._roomP[roomID].roomOjisans.ContainsKey(roomOjisanID)) {
			Debug.LogWarning("おじさんの取得に失敗しました");
			return default(int); // 0
		}
		return Instance._roomP[roomID].roomOjisans[roomOjisanID];
	}

	// 部屋おばさんを取得する
	public static ObasanData.ObasanID GetRoomObasan(RoomData.RoomID roomID, int roomOjisanID) {
		// The obasan entries share the management number passed in as roomOjisanID with the ojisan
		// entries; a miss logs a warning and returns ObasanID.None.
		if (!Instance._roomP[roomID].roomObasans.ContainsKey(roomOjisanID)) {
			Debug.LogWarning("おばさんの取得に失敗しました");
			return ObasanData.ObasanID.None;
		}
		return Instance._roomP[roomID].roomObasans[roomOjisanID];
	}

	// 部屋の種類毎に保存されているおじさんを全て取得する
	public static Dictionary<int, int> GetRoomOjisanAll(RoomData.RoomID roomID) {
		// Returns the room's live dictionary, not a copy, so a caller that changes it changes what
		// Save writes; the same holds for GetRoomObasanAll.
		return Instance._roomP[roomID].roomOjisans;
	}

	// 部屋の種類毎に保存されているおばさんを全て取得する
	public static Dictionary<int, ObasanData.ObasanID> GetRoomObasanAll(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].roomObasans;
	}

	// 部屋おじさん管理番号が保存されているかを確認する
	public static bool IsExistsRoomOjisan(RoomData.RoomID roomID, int roomOjisanID) {
		// 部屋おじさん管理番号をキーとして登録されているか確認する
		return Instance._roomP[roomID].roomOjisans.ContainsKey(roomOjisanID);
	}

	// 部屋おじさんを登録する
	public static void AddRoomOjisan(RoomData.RoomID roomID, int roomOjisanID, int ojisanID) {
		// 部屋おじさん管理番号を保存する
		Instance._roomP[roomID].roomOjisans[roomOjisanID] = ojisanID;
		// 次に表示されるおじさん管理番号を繰り上げ記録する
		Instance._roomP[roomID].roomOjisanID++;
	}

	// 部屋おばさんを登録する
	public static void AddRoomObasan(RoomData.RoomID roomID, int roomOjisanID, ObasanData.ObasanID obasanID) {
		// 部屋おばさん管理番号を保存する
		Instance._roomP[roomID].roomObasans[roomOjisanID] = obasanID;
	}

	// 部屋おじさんを削除する
	public static void DeleteRoomOjisan(RoomData.RoomID roomID, int roomOjisanID) {
		// 部屋おじさん管理番号を削除する
		Instance._roomP[roomID].roomOjisans.Remove(roomOjisanID);
	}

	// 部屋おばさんを削除する
	public static void DeleteRoomObasan(RoomData.RoomID roomID, int roomOjisanID) {
		// 部屋おばさん管理番号を削除する
		Instance._roomP[roomID].roomObasans.Remove(roomOjisanID);
	}

	// 部屋おじさんをクリアする
	public static void ClearRoomOjisan(RoomData.RoomID roomID) {
		// Empties the collection but leaves roomOjisanID as it was, so numbers handed out
		// afterwards keep rising.
		Instance._roomP[roomID].roomOjisans.Clear();
	}

	// 部屋おばさんをクリアする
	public static void ClearRoomObasan(RoomData.RoomID roomID) {
		Instance._roomP[roomID].roomObasans.Clear();
	}

	// 部屋が解放されているか
	public static bool IsUnlock(RoomData.RoomID roomID) {
		// Reflects the stored flag or, for a room never saved, the threshold test in the
		// constructor.
		return Instance._roomP[roomID].isUnlock;
	}

	// 部屋を解放する
	public static void SetIsUnlock(RoomData.RoomID roomID, bool isUnlock) {
		// Overrides the threshold-based default; once saved, the constructor uses this value
		// instead.
		Instance._roomP[roomID].isUnlock = isUnlock;
	}

	// 部屋のおじさんはコンプリートしたか
	public static bool IsFinishedComplete(RoomData.RoomID roomID) {
		// Kept per room and independent of the global IsAllComplete flags.
		return Instance._roomP[roomID].isFinishedComplete;
	}

	// 部屋のおじさんをコンプリートにする
	public static void SetIsFinishedComplete(RoomData.RoomID roomID, bool isFinished) {
		Instance._roomP[roomID].isFinishedComplete = isFinished;
	}

	// 最後に注文した惣菜を取得する
	public static FoodData.FoodID GetLastFood(RoomData.RoomID roomID) {
		// A room with nothing saved returns the FoodID member with value 0.
		return Instance._roomP[roomID].lastFood;
	}

	// 最後に注文した惣菜を記録する
	public static void SetLastFood(RoomData.RoomID roomID, FoodData.FoodID lastFood) {
		Instance._roomP[roomID].lastFood = lastFood;
	}

	// 前回惣菜を購入した日時を取得する
	public static long GetLastFoodTimestamp(RoomData.RoomID roomID) {
		// Stored as given; a value of 0 means never set or cleared, and the time unit is whatever
		// the caller supplies.
		return Instance._roomP[roomID].lastFoodTimestamp;
	}

	// 前回惣菜を購入した日時を記録する
	public static void SetLastFoodTimestamp(RoomData.RoomID roomID, long lastFoodTimestamp) {
		Instance._roomP[roomID].lastFoodTimestamp = lastFoodTimestamp;
	}

	// 前回おじさんを捕獲した日時を取得する
	public static long GetLastOjisanTimestamp(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].lastOjisanTimestamp;
	}

	// 前回おじさんを捕獲した日時を記録する
	public static void SetLastOjisanTimestamp(RoomData.RoomID roomID, long lastOjisanTimestamp) {
		Instance._roomP[roomID].lastOjisanTimestamp = lastOjisanTimestamp;
	}

	// 前回おじさんを捕獲した日時をクリアする
	public static void ClearLastOjisanTimestamp(RoomData.RoomID roomID) {
		// Resets to 0L, the same value an unsaved room starts with.
		Instance._roomP[roomID].lastOjisanTimestamp = 0L;
	}

	// 前回おばさんと逢った日時を取得する
	public static long GetLastObasanTimestamp(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].lastObasanTimestamp;
	}

	// 前回おばさんと逢った日時を記録する
	public static void SetLastObasanTimestamp(RoomData.RoomID roomID, long lastObasanTimestamp) {
		Instance._roomP[roomID].lastObasanTimestamp = lastObasanTimestamp;
	}

	// 前回おばさんと逢った日時をクリアする
	public static void ClearLastObasanTimestamp(RoomData.RoomID roomID) {
		Instance._roomP[roomID].lastObasanTimestamp = 0L;
	}

	// 惣菜を購入後おじさんを何体捕まえたか
	public static int GetOjisanCountAfterFood(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].ojisanCountAfterFood;
	}

	// おじさん捕獲数をカウントアップさせる
	public static void CountUpOjisanCountAfterFood(RoomData.RoomID roomID) {
		// The three after-food counters have no cap and return to 0 only through their Clear
		// methods.
		Instance._roomP[roomID].ojisanCountAfterFood++;
	}

	// おじさん捕獲数をクリアさせる
	public static void ClearOjisanCountAfterFood(RoomData.RoomID roomID) {
		Instance._roomP[roomID].ojisanCountAfterFood = 0;
	}

	// 惣菜を購入後レアなおじさんを何体捕まえたか
	public static int GetOjisanRareCountAfterFood(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].ojisanRareCountAfterFood;
	}

	// レアなおじさんの捕獲数をカウントアップさせる
	public static void CountUpOjisanRareCountAfterFood(RoomData.RoomID roomID) {
		Instance._roomP[roomID].ojisanRareCountAfterFood++;
	}

	// レアなおじさんの捕獲数をクリアさせる
	public static void ClearOjisanRareCountAfterFood(RoomData.RoomID roomID) {
		Instance._roomP[roomID].ojisanRareCountAfterFood = 0;
	}

	// 惣菜を購入後おばさんと逢った回数
	public static int GetObasanCountAfterFood(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].obasanCountAfterFood;
	}

	// おばさんと逢った回数をカウントアップさせる
	public static void CountUpObasanCountAfterFood(RoomData.RoomID roomID) {
		Instance._roomP[roomID].obasanCountAfterFood++;
	}

	// おばさんと逢った回数をクリアさせる
	public static void ClearObasanCountAfterFood(RoomData.RoomID roomID) {
		Instance._roomP[roomID].obasanCountAfterFood = 0;
	}

	// 前回おばさんを消した日時を記録する
	public static void SetLastRemoveObasanTimestamp(RoomData.RoomID roomID, long lastRemoveObasanTimestamp) {
		// Stored as given in the same per-room record as the other timestamps and written by Save
		// under roomP_lastRemoveObasanTime.
		Instance._roomP[roomID].lastRemoveObasanTimestamp = lastRemoveObasanTimestamp;
	}

	// 前回おばさんを消した日時を取得する
	public static long GetLastRemoveObasanTimestamp(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].lastRemoveObasanTimestamp;
	}

	// 前回扉を閉めた日時を取得する
	public static long GetLastFusumaClosedTimestamp(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].lastFusumaClosedTimestamp;
	}

	// 前回扉を閉めた日時を記録する
	public static void SetLastFusumaClosedTimestamp(RoomData.RoomID roomID, long lastFusumaClosedTimestamp) {
		// Stored as given; nothing here links it to the elapsed open time below.
		Instance._roomP[roomID].lastFusumaClosedTimestamp = lastFusumaClosedTimestamp;
	}

	// 扉が累積で開いている時間を取得する
	public static long GetElapsedFusumaOpenedTimestamp(RoomData.RoomID roomID) {
		return Instance._roomP[roomID].elapsedFusumaOpenedTimestamp;
	}

	// 扉が開いている時間を加算する
	public static void AddElapsedFusumaOpenedTimestamp(RoomData.RoomID roomID, long addTimestamp) {
		// Accumulates rather than replaces: two calls adding 30 and 45 leave 75 until
		// ClearElapsedFusumaOpenedTimestamp resets it to 0L.
		Instance._roomP[roomID].elapsedFusumaOpenedTimestamp += addTimestamp;
	}

	// 扉が開いている時間を初期化する
	public static void ClearElapsedFusumaOpenedTimestamp(RoomData.RoomID roomID) {
		Instance._roomP[roomID].elapsedFusumaOpenedTimestamp = 0L;
	}

	// 積みプラン課金精算を開始して良いか
	public static bool IsStackPayCan() {
		// Read from storage in the constructor with a fallback of false.
		return Instance._isStackPayCan;
	}

	// 積みプラン課金精算を開始して良いか
	public static void SetIsStackPayCan(bool isStack) {
		Instance._isStackPayCan = isStack;
	}

	// どのエリアで遊んでいるか
	public static int GetArea() {
		// Returns whatever SetArea last set, or 1 when nothing was stored.
		return Instance._area;
	}

	// どのエリアで遊んでいるか
	public static void SetArea(int area) {
		// Any int is accepted without a range check; Area.After names the value 2.
		Instance._area = area;
	}
}
