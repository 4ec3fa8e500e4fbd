using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveDataTests : GameTest
    {
        [Fact]
        public void SavedProgressSurvivesARestartAndDeleteAllGivesTheDefaults()
        {
            AppDataManager.AddHappyPoint(120, false);
            AppDataManager.SetIsUnlock(RoomData.RoomID.Health, true);
            AppDataManager.SetLastFood(RoomData.RoomID.Love, FoodData.FoodID.FreeM);
            AppDataManager.SetLastFoodTimestamp(RoomData.RoomID.Love, 5000000000L);
            AppDataManager.SetLastOmikujiDay("20261213");
            AppDataManager.Save();

            Restart();
            Assert.Equal(120, AppDataManager.GetHappyPoint());
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(FoodData.FoodID.FreeM, AppDataManager.GetLastFood(RoomData.RoomID.Love));
            Assert.Equal(5000000000L, AppDataManager.GetLastFoodTimestamp(RoomData.RoomID.Love));
            Assert.Equal("20261213", AppDataManager.GetLastOmikujiDay());

            AppDataManager.DeleteAllSaveData();
            Restart();
            Assert.Equal(0, AppDataManager.GetHappyPoint());
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Plant));
            Assert.False(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(FoodData.FoodID.None, AppDataManager.GetLastFood(RoomData.RoomID.Love));
            Assert.Equal(0L, AppDataManager.GetLastFoodTimestamp(RoomData.RoomID.Love));
            Assert.Equal("", AppDataManager.GetLastOmikujiDay());
        }
    }
}
