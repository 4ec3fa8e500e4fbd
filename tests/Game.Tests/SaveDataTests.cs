/*
 * Checks that AppDataManager's saved progress comes back after a restart and that
 * DeleteAllSaveData returns the defaults. A second test shows that DataIOUtil's fixed-length text
 * field cuts a longer text and keeps the following field readable.
 */
using System.IO;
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
            // 5000000000 exceeds the 32-bit range, so reading it back shows the timestamp is kept
            // as a 64-bit value.
            AppDataManager.SetLastFoodTimestamp(RoomData.RoomID.Love, 5000000000L);
            AppDataManager.SetLastOmikujiDay("20261213");
            // Saved explicitly before Restart, which reloads from the saved data.
            AppDataManager.Save();

            Restart();
            Assert.Equal(120, AppDataManager.GetHappyPoint());
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(FoodData.FoodID.FreeM, AppDataManager.GetLastFood(RoomData.RoomID.Love));
            Assert.Equal(5000000000L, AppDataManager.GetLastFoodTimestamp(RoomData.RoomID.Love));
            Assert.Equal("20261213", AppDataManager.GetLastOmikujiDay());

            // The defaults: no points, only Plant unlocked, no can, timestamp 0 and an empty day
            // string.
            AppDataManager.DeleteAllSaveData();
            Restart();
            Assert.Equal(0, AppDataManager.GetHappyPoint());
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Plant));
            Assert.False(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(FoodData.FoodID.None, AppDataManager.GetLastFood(RoomData.RoomID.Love));
            Assert.Equal(0L, AppDataManager.GetLastFoodTimestamp(RoomData.RoomID.Love));
            Assert.Equal("", AppDataManager.GetLastOmikujiDay());
        }

        // A fixed-length text field always takes its length: a longer text is cut, so the next field reads back.
        [Fact]
        public void ATextLongerThanItsFixedFieldIsCutAndTheNextFieldStillReadsBack()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The 8-byte field is given a longer text than it holds.
            DataIOUtil.WriteByteString(writer, "abcdef", 8);
            writer.Write(7);
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            // Only "abcd" fits, and the int written after it still reads 7, so the field took
            // exactly its length.
            Assert.Equal("abcd", DataIOUtil.ReadByteString(reader, 8));
            Assert.Equal(7, reader.ReadInt32());
        }
    }
}
