/*
 * Looks up room names in Param.room and decides whether the page holding each lap's last room is
 * open. The check latches: once every room of the range is unlocked, the flag is saved through
 * AppDataManager, and later calls return true without checking again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 部屋(ふすま)の種類と、部屋に関する判定をまとめる.
/// </summary>
public class RoomData
{
	// 部屋ID. 値はセーブデータ、ふすまのオブジェクト名、おじさんIDの計算に使われるので変えないこと.
	// 2週目の部屋は1週目の同じ部屋 + 9.
	public enum RoomID
	{
		None = 0,
		Plant = 1,
		Health = 2,
		Love = 3,
		Learning = 4,
		Work = 5,
		Animal = 6,
		Sickness = 7,
		Safety = 8,
		Premiere = 9,
		Plant2 = 10,
		Health2 = 11,
		Love2 = 12,
		Learning2 = 13,
		Work2 = 14,
		Animal2 = 15,
		Sickness2 = 16,
		Safety2 = 17,
		Premiere2 = 18,

		// 別名
		RoomNull = None,
		Room_1 = Plant,
		Room_2nd = Plant2,
		Room_2nd_18 = Premiere2,
	}

	// 部屋の名前を返す.
	public static string GetName(RoomID roomID)
	{
		return Param.room[roomID].name;
	}

	// Premiumページ(9部屋目)が開放されているかを返す.
	// Premiereより前のふすまを全て開放したら開放され、一度開放されたらそのまま.
	public static bool IsUnlockNextPageFusumaList()
	{
		if (!AppDataManager.GetUnlockNextPageFusumaList())
		{
			// The range Plant to Safety covers the consecutive enum values 1 to 8.
			if (!IsUnlockAll(RoomID.Plant, RoomID.Safety)) return false;
			AppDataManager.SetUnlockNextPageFusumaList(true);
		}
		return true;
	}

	// Premiumページが開放されているかを返す（2週目）.
	public static bool IsUnlockNextPageFusumaList2nd()
	{
		if (!AppDataManager.GetUnlockNextPageFusumaList2nd())
		{
			if (!IsUnlockAll(RoomID.Plant2, RoomID.Safety2)) return false;
			AppDataManager.SetUnlockNextPageFusumaList2nd(true);
		}
		return true;
	}

	// firstからlastまでの部屋が全て開放されているかを返す.
	private static bool IsUnlockAll(RoomID first, RoomID last)
	{
		// Incrementing the enum steps through every integer from first to last, so the check
		// depends on the room values in that range being contiguous.
		for (RoomID roomID = first; roomID <= last; roomID++)
		{
			if (!AppDataManager.IsUnlock(roomID)) return false;
		}
		return true;
	}
}
