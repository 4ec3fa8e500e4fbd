/*
 * Checks that FoodData.GetOjisanInterval steps down as the time since the room's last food crosses
 * each quarter of the food's duration.
 */
using Xunit;

namespace Game.Tests
{
    public class DataTests : GameTest
    {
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
            // Elapsed 0 and 224 s fall in part one (60), 225 s in part two (30), 450 s in part
            // three (22) and 899 s in part four (7).
            Assert.Equal(new[] { 60, 60, 30, 22, 7 }, intervals);
        }
    }
}
