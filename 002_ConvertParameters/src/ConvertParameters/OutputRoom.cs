/*
 * Builds the room parameter table as a new dictionary keyed by RoomData.RoomID on every GetData
 * call, with eighteen entries whose id runs from 1 to 18. Entries 1 to 9 set only unlockHappyPoint
 * and unlockCatchPoint. Entries 10 to 18, the rooms whose names end in 2, set only the 2nd pair
 * and leave the first pair at zero. Within each group both thresholds rise from room to room.
 * Param.room calls GetData once and caches the result.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ConvertParameters
{
	/// <summary>
	/// Holds no state, so each GetData call returns a separate table that the caller owns.
	/// </summary>
	public class OutputRoom
	{
		/// <summary>
		/// Keys come from each entry's roomID field. The id field follows the order in which
		/// entries are written, and nothing here ties it to the enum's numeric value.
		/// </summary>
		public Dictionary<RoomData.RoomID, RoomParameters> GetData()
		{
			// Entries are added with the indexer, so a repeated roomID would overwrite the earlier
			// entry instead of throwing.
			Dictionary<RoomData.RoomID, RoomParameters> newRooms = new Dictionary<RoomData.RoomID, RoomParameters>();
			
			// Plant is the starting room: all four thresholds are zero, and the same holds for
			// Plant2.
			RoomParameters newParameters = new RoomParameters();
			newParameters.id = 1;
			newParameters.roomID = RoomData.RoomID.Plant;
			newParameters.name = "植物";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			// A new object is needed for each room because the dictionary stores the reference.
			// Reusing one object would leave every key pointing at the values written last.
			newParameters = new RoomParameters();
			newParameters.id = 2;
			newParameters.roomID = RoomData.RoomID.Health;
			newParameters.name = "健康・美容";
			// Health needs 50 happy and 60 catch points. The first group climbs from here to
			// Premiere at 6000 and 3500.
			newParameters.unlockHappyPoint = 50;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 60;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 3;
			newParameters.roomID = RoomData.RoomID.Love;
			newParameters.name = "恋愛・愛情";
			newParameters.unlockHappyPoint = 150;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 180;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 4;
			newParameters.roomID = RoomData.RoomID.Learning;
			newParameters.name = "学問";
			newParameters.unlockHappyPoint = 500;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 600;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 5;
			newParameters.roomID = RoomData.RoomID.Work;
			newParameters.name = "仕事";
			newParameters.unlockHappyPoint = 800;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 1000;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 6;
			newParameters.roomID = RoomData.RoomID.Animal;
			newParameters.name = "動物";
			newParameters.unlockHappyPoint = 1200;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 1500;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 7;
			newParameters.roomID = RoomData.RoomID.Sickness;
			newParameters.name = "病";
			newParameters.unlockHappyPoint = 1800;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 2000;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 8;
			newParameters.roomID = RoomData.RoomID.Safety;
			newParameters.name = "安全";
			// Safety is the first room whose happy threshold, 4000, is above its catch threshold,
			// 2800; Premiere follows with 6000 against 3500.
			newParameters.unlockHappyPoint = 4000;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 2800;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 9;
			newParameters.roomID = RoomData.RoomID.Premiere;
			newParameters.name = "プレミア";
			newParameters.unlockHappyPoint = 6000;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 3500;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			// The second group begins here. From this entry on, the first pair stays zero and only
			// the 2nd pair carries values.
			newParameters = new RoomParameters();
			newParameters.id = 10;
			newParameters.roomID = RoomData.RoomID.Plant2;
			newParameters.name = "植物2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 0;
			newParameters.unlockCatchPoint2nd = 0;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 11;
			newParameters.roomID = RoomData.RoomID.Health2;
			newParameters.name = "健康・美容2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 80;
			newParameters.unlockCatchPoint2nd = 80;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 12;
			newParameters.roomID = RoomData.RoomID.Love2;
			newParameters.name = "恋愛・愛情2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 200;
			newParameters.unlockCatchPoint2nd = 250;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 13;
			newParameters.roomID = RoomData.RoomID.Learning2;
			newParameters.name = "学問2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 400;
			newParameters.unlockCatchPoint2nd = 800;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 14;
			newParameters.roomID = RoomData.RoomID.Work2;
			newParameters.name = "仕事2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 1500;
			newParameters.unlockCatchPoint2nd = 1500;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 15;
			newParameters.roomID = RoomData.RoomID.Animal2;
			newParameters.name = "動物2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 2000;
			newParameters.unlockCatchPoint2nd = 2000;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 16;
			newParameters.roomID = RoomData.RoomID.Sickness2;
			newParameters.name = "病2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 4000;
			newParameters.unlockCatchPoint2nd = 2500;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 17;
			newParameters.roomID = RoomData.RoomID.Safety2;
			newParameters.name = "安全2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 8500;
			newParameters.unlockCatchPoint2nd = 4000;
			newRooms[newParameters.roomID] = newParameters;
			
			newParameters = new RoomParameters();
			newParameters.id = 18;
			newParameters.roomID = RoomData.RoomID.Premiere2;
			newParameters.name = "プレミア2";
			newParameters.unlockHappyPoint = 0;//手に入れられたポイント総量をぴったりになったときアンロック
			newParameters.unlockCatchPoint = 0;		//捕まえたポイント総量をぴったりになったときアンロック
			//ページ追加記録で使うポイント
			newParameters.unlockHappyPoint2nd = 15000;
			newParameters.unlockCatchPoint2nd = 5000;
			newRooms[newParameters.roomID] = newParameters;
			
			// The returned table holds all eighteen rooms, and nothing else keeps a reference to
			// it.
			return newRooms;
		}
	}
}
