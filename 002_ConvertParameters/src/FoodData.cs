/*
 * Looks up per-room food parameters in Param.food, indexed first by room and then by food ID.
 * GetOjisanInterval also reads the room's last food timestamp from AppDataManager. It scales the
 * base interval by how far into the food's duration the given time lies.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エサ(缶)の種類と、部屋ごとのエサのパラメーターを返す.
/// FoodID.None(エサ無し)はParam.foodに無いので、None, 0, ""を返す.
/// </summary>
public class FoodData
{
	// エサID. セーブデータに数値で保存されるので変えないこと.
	public enum FoodID
	{
		None = 0,
		FreeS,
		FreeM,
		FreeL,
		Pay,
	}

	// エサの種類
	public enum FoodType
	{
		None,
		Free,
		Pay,
	}

	// 種類を返す.
	public static FoodType GetType(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return FoodType.None;
		return Param.food[roomID][foodID].foodType;
	}

	// 値段(ハッピーポイント)を返す.
	public static int GetCost(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return 0;
		return Param.food[roomID][foodID].cost;
	}

	// 効果時間(秒)を返す.
	public static int GetDuration(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return 0;
		return Param.food[roomID][foodID].duration;
	}

	// おじさんの最大数を返す.
	public static int GetMaxOjisan(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return 0;
		return Param.food[roomID][foodID].maxOjisan;
	}

	// timestampのときのおじさんの出現間隔(秒)を返す.
	// 効果時間をOjisanIntervalSplit個に分け、最後にエサを置いた時刻からどこにいるかで倍率が変わる.
	public static int GetOjisanInterval(RoomData.RoomID roomID, FoodID foodID, long timestamp)
	{
		if (foodID == FoodID.None) return 0;
		FoodParameters parameters = Param.food[roomID][foodID];
		long pastTimestamp = timestamp - AppDataManager.GetLastFoodTimestamp(roomID);
		long part = 0;
		if (parameters.duration > 0) {
			// Integer division: if the split were 4 and duration 600, then 320 seconds after
			// feeding gives 320*4/600 = 2. A duration of zero or less leaves part at 0.
			part = pastTimestamp * AppConst.OjisanIntervalSplit / parameters.duration;
		}
		float times;
		// A timestamp earlier than the last food time gives a negative part and takes the first
		// multiplier. Part 3 or more, including any time past the end of the duration, takes the
		// fourth.
		if (part <= 0) {
			times = AppConst.OjisanIntervalTimes1;
		} else if (part == 1) {
			times = AppConst.OjisanIntervalTimes2;
		} else if (part == 2) {
			times = AppConst.OjisanIntervalTimes3;
		} else {
			times = AppConst.OjisanIntervalTimes4;
		}
		// The int cast truncates toward zero: interval 30 times 1.5 gives 45, while 25 times 1.5
		// gives 37.
		return (int)(parameters.ojisanInterval * times);
	}

	// おばさんの出現間隔(秒)を返す.
	public static int GetObasanInterval(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return 0;
		return Param.food[roomID][foodID].obasanInterval;
	}

	// レア確定までの数を返す.
	public static int GetRareGuarantee(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return 0;
		return Param.food[roomID][foodID].rareGuarantee;
	}

	// 出現間隔の説明を返す.
	public static string GetIntervalCaption(RoomData.RoomID roomID, FoodID foodID)
	{
		if (foodID == FoodID.None) return string.Empty;
		return Param.food[roomID][foodID].intervalCaption;
	}
}
