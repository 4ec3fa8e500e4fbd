/*
 * Builds lists of character IDs per room from Param.ojisan and computes the weight with which each
 * one appears. The filtered lists all start from GetOjisanByRoomID, and each total-odds method
 * sums GetOjisanOdds over one of those lists, so a change to a filter changes the totals too. It
 * also maps encyclopedia buttons to IDs and reports, through AppDataManager, which caught
 * characters are still unseen.
 */
using System.Collections.Generic;

// ============================================================================
/*!
 * @class OjisanData
 * @brief おじさんの一覧・出現率・図鑑の NEW 表示
 */
// ============================================================================
public static class OjisanData
{
	//! 時間帯
	public enum TimeType
	{
		Morning = 0,
		Daytime,
		Night,
	}

	//! エリア (AppDataManager.GetArea() と (int) で比較する)
	public enum Area
	{
		Area2nd = 2,
	}

	//! 現在の時間帯 (朝 5-11時、昼 12-18時、夜 19-4時)
	public static TimeType GetNowTimeType()
	{
		int hour = TimeManager.GetHour();

		// Night wraps past midnight, so it is tested first with an or. Any other hour is daytime
		// if at or after the daytime start, else morning.
		if (hour >= AppConst.TimeTypeStartNight || hour < AppConst.TimeTypeStartMorning) {
			return TimeType.Night;
		}
		if (hour >= AppConst.TimeTypeStartDaytime) {
			return TimeType.Daytime;
		}
		return TimeType.Morning;
	}

	//! 部屋のおじさんID一覧 (ID昇順)
	public static List<int> GetOjisanByRoomID(RoomData.RoomID roomID)
	{
		List<int> ojisanIDs = new List<int>();

		// Scans every ID from the first to the maximum, so the list comes out ascending, and it is
		// empty for a room no character belongs to.
		for (int ojisanID = AppConst.OjisanFirstID; ojisanID <= AppConst.MaxOjisanID; ojisanID++) {
			if (Param.ojisan[ojisanID].roomID == roomID) {
				ojisanIDs.Add(ojisanID);
			}
		}

		return ojisanIDs;
	}

	//! 部屋のおじさんID一覧 (キャッチポイントが unlockLevel に届いたものだけ)
	public static List<int> GetOjisanByRoomIDNonCap(RoomData.RoomID roomID, int catchPoint)
	{
		List<int> ojisanIDs = new List<int>();

		foreach (var ojisanID in GetOjisanByRoomID(roomID)) {
			// A character whose unlockLevel equals catchPoint is included.
			if (Param.ojisan[ojisanID].unlockLevel <= catchPoint) {
				ojisanIDs.Add(ojisanID);
			}
		}

		return ojisanIDs;
	}

	//! 部屋のレアおじさんID一覧
	public static List<int> GetOjisanByRoomIDOnlyRare(RoomData.RoomID roomID)
	{
		List<int> ojisanIDs = new List<int>();

		foreach (var ojisanID in GetOjisanByRoomID(roomID)) {
			if (Param.ojisan[ojisanID].isRare) {
				ojisanIDs.Add(ojisanID);
			}
		}

		return ojisanIDs;
	}

	//! おじさんの出現率
	public static int GetOjisanOdds(int ojisanID, bool isClose, TimeType timeType, RoomData.RoomID roomID, FoodData.FoodID foodID, int roomOjisanCatchCount, bool isOnlyRare)
	{
		OjisanParameters param = Param.ojisan[ojisanID];

		// レアのみの抽選ではレア以外は出ない
		if (isOnlyRare && !param.isRare) {
			return 0;
		}

		int odds;
		// Any time type other than morning or daytime takes the night odds.
		switch (timeType) {
		case TimeType.Morning:
			odds = isClose ? param.oddsCloseMorning : param.oddsOpenMorning;
			break;
		case TimeType.Daytime:
			odds = isClose ? param.oddsCloseDaytime : param.oddsOpenDaytime;
			break;
		default:
			odds = isClose ? param.oddsCloseNight : param.oddsOpenNight;
			break;
		}

		// レアの出現率アップは加算。odds は 1 から 1550 の整数の重みなので、RareOddsUpLevel1/2 (10/20) と
		// rareOddsUp (50) も同じ重みの単位で足す。率 (%) で掛けると、重み 1-5 のレアには 10% や 20% が切り捨てで効かない。
		if (param.isRare) {
			// 撃退数レベル2 はレベル1 に置き換わる
			if (roomOjisanCatchCount >= AppConst.RareOddsUpCountLevel2) {
				odds += AppConst.RareOddsUpLevel2;
			} else if (roomOjisanCatchCount >= AppConst.RareOddsUpCountLevel1) {
				odds += AppConst.RareOddsUpLevel1;
			}

			// 食料のレア出現率アップ
			if (foodID != FoodData.FoodID.None) {
				// The food bonus stacks on the catch-count bonus: base weight 3 with a catch bonus
				// of 20 and a food bonus of 50 becomes 73.
				odds += Param.food[roomID][foodID].rareOddsUp;
			}
		}

		return odds;
	}

	//! 部屋のおじさんの出現率の総和 (RoomScene.LotOjisan と同じ一覧を足す)
	public static int GetOjisanTotalOddsByRoomID(RoomData.RoomID roomID, bool isClose, TimeType timeType, FoodData.FoodID foodID, int roomOjisanCatchCount, int catchPoint)
	{
		// 食料がなければキャッチポイントで解放済みのおじさんだけ、食料があれば全員
		List<int> ojisanIDs;
		// catchPoint only matters when GetType reports no food.
		if (FoodData.GetType(roomID, foodID) == FoodData.FoodType.None) {
			ojisanIDs = GetOjisanByRoomIDNonCap(roomID, catchPoint);
		} else {
			ojisanIDs = GetOjisanByRoomID(roomID);
		}

		int totalOdds = 0;
		foreach (var ojisanID in ojisanIDs) {
			// isOnlyRare is false here, so non-rare characters count with their base weight.
			totalOdds += GetOjisanOdds(ojisanID, isClose, timeType, roomID, foodID, roomOjisanCatchCount, false);
		}

		return totalOdds;
	}

	//! 部屋のレアおじさんの出現率の総和
	public static int GetOjisanTotalOddsByRoomIDOnlyRare(RoomData.RoomID roomID, bool isClose, TimeType timeType, FoodData.FoodID foodID, int roomOjisanCatchCount)
	{
		int totalOdds = 0;
		foreach (var ojisanID in GetOjisanByRoomIDOnlyRare(roomID)) {
			// The list holds only rares, so passing true removes nothing more; it keeps the
			// weights equal to those of a rare-only draw.
			totalOdds += GetOjisanOdds(ojisanID, isClose, timeType, roomID, foodID, roomOjisanCatchCount, true);
		}

		return totalOdds;
	}

	//! 図鑑のページとボタンのおじさんID (1ページ1部屋、1周目のID)
	public static int GetPageOjisan(int pageNum, int buttonNum)
	{
		// Page and button are counted from zero: if buttons per page were 6 and the first ID 1,
		// then page 2 button 3 gives 2*6+3+1 = 16.
		return pageNum * AppConst.MaxPageButtonNum + buttonNum + AppConst.OjisanFirstID;
	}

	//! 捕まえたがまだ図鑑で見ていなければtrue
	public static bool IsNewOjisan(int ojisanID)
	{
		return AppDataManager.IsCaughtOjisan(ojisanID) && !AppDataManager.IsOjisanViewed(ojisanID);
	}

	//! NEW のおじさんが一人でもいればtrue
	public static bool IsExistsNewOjisan()
	{
		// Stops at the first new character. It returns false only when every ID in the range is
		// either uncaught or already viewed.
		for (int ojisanID = AppConst.OjisanFirstID; ojisanID <= AppConst.MaxOjisanID; ojisanID++) {
			if (IsNewOjisan(ojisanID)) {
				return true;
			}
		}
		return false;
	}
}
