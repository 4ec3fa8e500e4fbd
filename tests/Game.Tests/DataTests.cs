using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTests : GameTest
    {
        [Fact]
        public void FoodDataGivesAFreeCansParametersAndZeroForNoFood()
        {
            Assert.Equal(FoodData.FoodType.Free, FoodData.GetType(RoomData.RoomID.Plant, FoodData.FoodID.FreeS));
            Assert.Equal(30, FoodData.GetCost(RoomData.RoomID.Plant, FoodData.FoodID.FreeS));
            Assert.Equal(15 * 60, FoodData.GetDuration(RoomData.RoomID.Plant, FoodData.FoodID.FreeS));
            Assert.Equal(16, FoodData.GetMaxOjisan(RoomData.RoomID.Plant, FoodData.FoodID.FreeS));
            Assert.Equal(60, FoodData.GetObasanInterval(RoomData.RoomID.Plant, FoodData.FoodID.FreeS));

            Assert.Equal(FoodData.FoodType.None, FoodData.GetType(RoomData.RoomID.Plant, FoodData.FoodID.None));
            Assert.Equal(0, FoodData.GetCost(RoomData.RoomID.Plant, FoodData.FoodID.None));
            Assert.Equal(0, FoodData.GetDuration(RoomData.RoomID.Plant, FoodData.FoodID.None));
            Assert.Equal(0, FoodData.GetOjisanInterval(RoomData.RoomID.Plant, FoodData.FoodID.None, 1000L));
            Assert.Equal("", FoodData.GetIntervalCaption(RoomData.RoomID.Plant, FoodData.FoodID.None));
        }

        [Fact]
        public void TheOjisanIntervalShortensOverTheFourPartsOfTheFoodsDuration()
        {
            // FreeS in Plant: interval 30 s over 900 s, so parts of 225 s.
            AppDataManager.SetLastFoodTimestamp(RoomData.RoomID.Plant, 1000L);
            int[] intervals = new int[5];
            long[] times = { 1000L, 1224L, 1225L, 1450L, 1899L };
            for (int i = 0; i < times.Length; i++)
            {
                intervals[i] = FoodData.GetOjisanInterval(RoomData.RoomID.Plant, FoodData.FoodID.FreeS, times[i]);
            }
            Assert.Equal(new[] { 60, 60, 30, 22, 7 }, intervals);
        }

        [Fact]
        public void ThePremiumPageOpensOnlyOnceEveryDoorBeforeItIsUnlockedAndStaysOpen()
        {
            for (RoomData.RoomID room = RoomData.RoomID.Health; room < RoomData.RoomID.Safety; room++)
            {
                AppDataManager.SetIsUnlock(room, true);
            }
            Assert.False(RoomData.IsUnlockNextPageFusumaList());

            AppDataManager.SetIsUnlock(RoomData.RoomID.Safety, true);
            Assert.True(RoomData.IsUnlockNextPageFusumaList());
            Assert.False(RoomData.IsUnlockNextPageFusumaList2nd());

            AppDataManager.SetIsUnlock(RoomData.RoomID.Safety, false);
            Assert.True(RoomData.IsUnlockNextPageFusumaList());
        }
    }
}
