using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 部屋ごとのセーブデータ. AppDataManagerが読み書きする.
/// </summary>
public class RoomP
{
	// 部屋の中のおじさんに次に振る番号
	public int roomOjisanID;
	// 部屋の中のおじさん 番号 -> おじさんID
	public Dictionary<int, int> roomOjisans;
	// 部屋の中のおばさん 番号 -> おばさんID
	public Dictionary<int, ObasanData.ObasanID> roomObasans;
	// 解放されているか
	public bool isUnlock;
	// コンプリートを見たか
	public bool isFinishedComplete;
	// 最後に置いたエサ
	public FoodData.FoodID lastFood;
	// エサを置いてから出たおじさんの数
	public int ojisanCountAfterFood;
	// エサを置いてから出たレアおじさんの数
	public int ojisanRareCountAfterFood;
	// エサを置いてから出たおばさんの数
	public int obasanCountAfterFood;
	// 最後にエサを置いた時刻
	public long lastFoodTimestamp;
	// 最後におじさんが出た時刻
	public long lastOjisanTimestamp;
	// 最後におばさんが出た時刻
	public long lastObasanTimestamp;
	// 最後におばさんを追い払った時刻
	public long lastRemoveObasanTimestamp;
	// 最後にふすまを閉めた時刻
	public long lastFusumaClosedTimestamp;
	// ふすまを開けていた時間
	public long elapsedFusumaOpenedTimestamp;
}
