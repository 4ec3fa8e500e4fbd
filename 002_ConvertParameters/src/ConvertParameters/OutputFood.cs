/*
 * Builds a fresh two-level lookup of fixed food settings on every call. The outer key is
 * RoomData.RoomID, the inner key is FoodData.FoodID, and each value is a FoodParameters filled
 * only from literals or products of literals. GetData walks sixteen rooms in a fixed order. For
 * each room it makes a new inner dictionary, fills four entries (FreeS, FreeM, FreeL, Pay) through
 * one reused local that points at a new FoodParameters before each entry, and then stores that
 * dictionary under the room key. The instance keeps no state, so calls need no particular order
 * and each one returns a structure that shares nothing with earlier results.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ConvertParameters
{
    /// <summary>
    /// Holds no fields. All data lives in locals of GetData, so one instance can be called any
    /// number of times, and separate instances give identical results.
    /// </summary>
    public class OutputFood
    {
        /// <summary>
        /// Does nothing and sets nothing. There is nothing to initialise before GetData is called,
        /// so creating the object is the only step a caller needs first.
        /// </summary>
        public OutputFood()
        {
        }

        /// <summary>
        /// Returns a newly built map with 16 room keys (Plant through Premiere, then Plant2 through
        /// Premiere2), each holding exactly four food keys: 64 entries in all. Every dictionary and
        /// FoodParameters is created inside this call, so a caller may edit the result without
        /// affecting later calls. A room ID not listed here has no key, so indexing the result with
        /// it throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public Dictionary<RoomData.RoomID, Dictionary<FoodData.FoodID, FoodParameters>> GetData()
        {
            // Outer map filled one room at a time. Each room's inner dictionary is stored at the
            // end of that room's block, so after the last block it holds all 16 rooms.
            var roomFoodParameters =
                new Dictionary<RoomData.RoomID, Dictionary<FoodData.FoodID, FoodParameters>>();

            // Inner map for the first room, Plant. The same variable is later pointed at a new
            // dictionary for each room instead of being cleared. Dictionary is a reference type,
            // so clearing and reusing it would make every room key point at one shared map, and
            // that map would end up holding only the last room's foods.
            var roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            // A new FoodParameters is made before every entry. Later assignments through
            // parameters then never change an entry already stored, whether FoodParameters is a
            // class or a struct.
            var parameters = new FoodParameters();

            // roomID and foodID repeat the outer and inner keys this entry is stored under. Every
            // block keeps them equal to those keys, so code that holds only a FoodParameters can
            // still tell where it came from. Copying a block without updating both would break
            // that match.
            parameters.roomID = RoomData.RoomID.Plant;
            parameters.foodID = FoodData.FoodID.FreeS;
            // FreeS, FreeM and FreeL always get FoodType.Free, and only the Pay entry gets
            // FoodType.Pay. The type follows the food ID in every room.
            parameters.foodType = FoodData.FoodType.Free;
            // FreeS cost depends on the room: 30 here and in Health, Plant2, Health2, Love2 and
            // Learning2, rising to 1000 in Premiere2. The other food IDs also take room-specific
            // costs, except Pay, which is 0 everywhere.
            parameters.cost = 30;
            // Written as factors of 60: 15 * 60 = 900. Every FreeS entry in all 16 rooms uses this
            // same duration. Only cost, the two intervals and maxOjisan separate FreeS entries
            // between rooms.
            parameters.duration = 15 * 60;
            // 0.5f * 60 is a float expression equal to 30. C# does not implicitly convert float to
            // int, so ojisanInterval must be a float or double field. Because of that, values such
            // as 1.5f * 60 = 90 can be written the same way in later blocks.
            parameters.ojisanInterval = 0.5f * 60;
            // 1 * 60 = 60, twice the FreeS ojisanInterval of 30 in this room. The two intervals
            // are set independently, so outside Plant and Plant2 the FreeS pair does not keep this
            // 1:2 ratio (Health uses 48 and 180).
            parameters.obasanInterval = 1 * 60;
            // Free foods take maxOjisan 16 in the nine first-tier rooms (Plant through Premiere)
            // and 20 in the nine second-tier rooms (Plant2 through Premiere2). Pay stays at 24 in
            // both tiers.
            parameters.maxOjisan = 16;
            // rareOddsUp and rareGuarantee are 0 on every Free entry in every room. Only the Pay
            // entries set them, to 50 and 3.
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            // The caption is a fixed literal per food ID and is not computed from the intervals.
            // Every FreeS and Pay entry gets "速い", every FreeM gets "ふつう" and every FreeL gets
            // "遅い", even where the FreeS interval differs between rooms (30, 42, 48 or 54).
            // Changing an interval does not change this text unless the literal is also changed.
            parameters.intervalCaption = "速い";
            // The indexer setter adds the key or overwrites an existing one without throwing. A
            // duplicate FoodID inside one room block would silently replace the earlier entry
            // instead of failing, unlike Dictionary.Add.
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // FreeM costs 0 in all first-tier rooms and in Plant2, Health2, Love2 and Learning2.
            // It becomes nonzero only in Work2, Animal2, Sickness2, Safety2 and Premiere2.
            parameters.cost = 0;
            // 1 * 60 * 60 = 3600, four times the FreeS duration of 900. Every FreeM entry in all
            // rooms uses this value.
            parameters.duration = 1 * 60 * 60;
            // FreeM ojisanInterval (60) equals FreeS obasanInterval (60) in this room. The same
            // chaining appears in every room profile: the obasan interval of one size is the
            // ojisan interval of the next size up.
            parameters.ojisanInterval = 1 * 60;
            // 2 * 60 = 120, twice the FreeM ojisanInterval. For FreeM and FreeL, obasanInterval is
            // exactly double ojisanInterval in every room in this method.
            parameters.obasanInterval = 2 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            // Stored under FreeM. The entries go in the order FreeS, FreeM, FreeL, Pay, but
            // Dictionary does not guarantee that enumeration follows insertion order, so callers
            // should look up by key.
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // FreeL cost 10 lies between the FreeS cost (30) and the FreeM cost (0). Sizes do not
            // cost more as they grow: in every room FreeS is the priciest Free entry and FreeL
            // costs more than FreeM.
            parameters.cost = 10;
            // 8 * 60 * 60 = 28800, eight times the FreeM duration of 3600 and thirty-two times the
            // FreeS duration of 900. Every FreeL entry uses this value.
            parameters.duration = 8 * 60 * 60;
            // Continues the chain: FreeL ojisanInterval 120 equals FreeM obasanInterval 120, and
            // FreeL obasanInterval below doubles it to 240.
            parameters.ojisanInterval = 2 * 60;
            parameters.obasanInterval = 4 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant;
            // The Pay entry is identical in all 16 rooms apart from roomID. An edit to one Pay
            // block leaves the other fifteen unchanged, so keeping them uniform means editing
            // every block.
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            // Pay cost is 0 in every room. Only the three Free entries carry a nonzero cost,
            // depending on the room.
            parameters.cost = 0;
            // 2 * 60 * 60 = 7200, between the FreeM duration (3600) and the FreeL duration
            // (28800).
            parameters.duration = 2 * 60 * 60;
            // 1.5f * 60 = 90, a float product like the one for FreeS. This line is why the field
            // must hold fractions of the literal factors.
            parameters.ojisanInterval = 1.5f * 60;
            // 12 * 60 = 720, eight times the Pay ojisanInterval of 90. That is a wider gap than
            // the 2:1 ratio used by FreeM and FreeL.
            parameters.obasanInterval = 12 * 60;
            // 24 is above both Free limits (16 in the first tier, 20 in the second), and it stays
            // 24 in every room.
            parameters.maxOjisan = 24;
            // 50 and, on the next line, 3 appear only on Pay entries, so code that reads these
            // fields sees nonzero values only for FoodType.Pay.
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Puts the finished Plant map into the outer dictionary. roomFoods is then pointed at
            // a new dictionary on the next statement, so this stored map is no longer touched by
            // anything later in the method.
            roomFoodParameters[RoomData.RoomID.Plant] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            // Health block. Its inner map was created on the statement just above. Skipping that
            // statement would keep adding Health foods into the map already stored under Plant,
            // overwriting Plant's four entries through the indexer.
            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 15 * 60;
            // A plain 48 rather than a product. Health, Learning and Work, and their second-tier
            // versions, share the interval profile FreeS 48/180, FreeM 180/360 and FreeL 360/720.
            parameters.ojisanInterval = 48;
            // 3 * 60 = 180. The FreeS ratio here is 48:180, unlike Plant's 1:2, so no fixed rule
            // ties FreeS obasanInterval to ojisanInterval.
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            // 3 * 60 = 180, equal to FreeS obasanInterval above, following the same size-to-size
            // chain as Plant.
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 10;
            parameters.duration = 8 * 60 * 60;
            // 6 * 60 = 360, equal to FreeM obasanInterval. Its obasan value, 12 * 60 = 720,
            // doubles it.
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Health goes into the outer map. From here on every room block has the same shape:
            // new inner map, four entries, then this store.
            roomFoodParameters[RoomData.RoomID.Health] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Love block. Love, Animal and Safety, and their second-tier versions, share the
            // profile FreeS 42/90, FreeM 90/180 and FreeL 180/360.
            parameters.roomID = RoomData.RoomID.Love;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // FreeS cost 50, above Plant and Health's 30. First-tier FreeS costs go 30, 30, 50,
            // 50, 70, 70, 100, 100, 200 in block order.
            parameters.cost = 50;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            // 1.5f * 60 = 90, equal to the FreeS obasanInterval of 90 above. The chain holds here
            // as well.
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // FreeL cost 20, matching Learning. First-tier FreeL costs go 10, 10, 20, 20, 30, 30,
            // 40, 40, 50 in block order.
            parameters.cost = 20;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Love. Its Pay entry above matches every other room's Pay entry.
            roomFoodParameters[RoomData.RoomID.Love] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Learning block. It uses the same intervals as Health and the same costs as Love
            // (50/0/20), so it matches neither room on every field.
            parameters.roomID = RoomData.RoomID.Learning;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 50;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 48;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            // 3 * 60 = 180, equal to FreeS obasanInterval in this block. Same as Health's FreeM.
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 20;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Learning, the fourth of the sixteen rooms.
            roomFoodParameters[RoomData.RoomID.Learning] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Work block. It keeps the Health interval profile and raises FreeS to 70 and FreeL to
            // 30.
            parameters.roomID = RoomData.RoomID.Work;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // 70, shared with Animal's FreeS.
            parameters.cost = 70;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 48;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Work.
            roomFoodParameters[RoomData.RoomID.Work] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Animal block. It uses the Love interval profile and Work's costs (70/0/30).
            parameters.roomID = RoomData.RoomID.Animal;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 70;
            parameters.duration = 15 * 60;
            // 42, the same FreeS ojisanInterval as Love and Safety.
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Animal.
            roomFoodParameters[RoomData.RoomID.Animal] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Sickness block. Sickness and Premiere, and their second-tier versions, share the
            // slowest profile: FreeS 54/234, FreeM 234/468 and FreeL 468/936.
            parameters.roomID = RoomData.RoomID.Sickness;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 100;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 54;
            // 234, a plain literal. Each later value in this profile doubles the one before: 234,
            // 468, 936.
            parameters.obasanInterval = 234;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            // 234 equals FreeS obasanInterval above, and the FreeM obasan value of 468 doubles it.
            parameters.ojisanInterval = 234;
            parameters.obasanInterval = 468;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // FreeL cost 40, matching Safety.
            parameters.cost = 40;
            parameters.duration = 8 * 60 * 60;
            // 468 = 2 × 234 and 936 = 2 × 468. These are the largest interval values anywhere in
            // the method.
            parameters.ojisanInterval = 468;
            parameters.obasanInterval = 936;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Sickness.
            roomFoodParameters[RoomData.RoomID.Sickness] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Safety block. It uses the Love interval profile and Sickness's costs (100/0/40).
            parameters.roomID = RoomData.RoomID.Safety;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // 100, shared with Sickness's FreeS cost.
            parameters.cost = 100;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 40;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Safety.
            roomFoodParameters[RoomData.RoomID.Safety] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Premiere block. It uses the Sickness interval profile with the highest first-tier
            // costs: FreeS 200 and FreeL 50.
            parameters.roomID = RoomData.RoomID.Premiere;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // 200, double Sickness and Safety's FreeS cost.
            parameters.cost = 200;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 54;
            parameters.obasanInterval = 234;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 234;
            parameters.obasanInterval = 468;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // 50, the top first-tier FreeL cost.
            parameters.cost = 50;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 468;
            parameters.obasanInterval = 936;
            parameters.maxOjisan = 16;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Premiere. This completes the nine first-tier rooms, all of which use
            // maxOjisan 16 for Free foods.
            roomFoodParameters[RoomData.RoomID.Premiere] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Plant2 block, the first second-tier room. Its intervals and costs equal Plant's. The
            // only difference on Free entries is maxOjisan 20.
            parameters.roomID = RoomData.RoomID.Plant2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 0.5f * 60;
            parameters.obasanInterval = 1 * 60;
            // 20 replaces the first-tier 16 on every Free entry from here to the end of the
            // method.
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1 * 60;
            parameters.obasanInterval = 2 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 10;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 2 * 60;
            parameters.obasanInterval = 4 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Plant2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            // Pay keeps 24 in the second tier too, so the Free and Pay limits differ by 4 here
            // instead of 8.
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Plant2.
            roomFoodParameters[RoomData.RoomID.Plant2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Health2 block. It copies Health's intervals and costs (30/0/10) with maxOjisan 20.
            parameters.roomID = RoomData.RoomID.Health2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 48;
            parameters.obasanInterval = 3 * 60;
            // 20, the second-tier Free limit.
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 10;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Health2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Health2.
            roomFoodParameters[RoomData.RoomID.Health2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Love2 block. It keeps Love's intervals, but its costs are 30/0/10, lower than Love's
            // 50/0/20. Second-tier costs are therefore not always at or above first-tier ones.
            parameters.roomID = RoomData.RoomID.Love2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // 30, below Love's FreeS cost of 50.
            parameters.cost = 30;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 10;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Love2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Love2.
            roomFoodParameters[RoomData.RoomID.Love2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Learning2 block. It has Health's intervals and the 30/0/10 costs used by Plant2,
            // Health2 and Love2.
            parameters.roomID = RoomData.RoomID.Learning2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 30;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 48;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 0;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // 10, below Learning's FreeL cost of 20.
            parameters.cost = 10;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Learning2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Learning2.
            roomFoodParameters[RoomData.RoomID.Learning2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Work2 block. From here on FreeM has a nonzero cost. Costs become 150/50/100, and
            // FreeL again costs more than FreeM.
            parameters.roomID = RoomData.RoomID.Work2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 150;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 48;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // 50. Together with Animal2, this is the smallest nonzero FreeM cost.
            parameters.cost = 50;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // 100, the FreeL cost shared with Animal2.
            parameters.cost = 100;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 6 * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Work2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Work2.
            roomFoodParameters[RoomData.RoomID.Work2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Animal2 block. It keeps Love's intervals and Work2's costs (150/50/100).
            parameters.roomID = RoomData.RoomID.Animal2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 150;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // 50, matching Work2's FreeM cost.
            parameters.cost = 50;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 100;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Animal2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Animal2.
            roomFoodParameters[RoomData.RoomID.Animal2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Sickness2 block. It keeps the 54/234 profile with costs 300/100/200.
            parameters.roomID = RoomData.RoomID.Sickness2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 300;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 54;
            parameters.obasanInterval = 234;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // 100 on FreeM, half the FreeL cost of 200, the same ratio as in Work2 and Animal2.
            parameters.cost = 100;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 234;
            parameters.obasanInterval = 468;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 200;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 468;
            parameters.obasanInterval = 936;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Sickness2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Sickness2.
            roomFoodParameters[RoomData.RoomID.Sickness2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Safety2 block. It keeps Love's intervals with the same costs as Sickness2
            // (300/100/200).
            parameters.roomID = RoomData.RoomID.Safety2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 300;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 42;
            parameters.obasanInterval = 90;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // 100, matching Sickness2's FreeM cost.
            parameters.cost = 100;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 3 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            parameters.cost = 200;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 3 * 60;
            parameters.obasanInterval = 6 * 60;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Safety2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores Safety2.
            roomFoodParameters[RoomData.RoomID.Safety2] = roomFoods;
            // ----------------------------------------------------------
            roomFoods = new Dictionary<FoodData.FoodID, FoodParameters>();
            parameters = new FoodParameters();
            // Premiere2 block, the last room. It keeps the 54/234 profile and has the highest cost
            // in the method on every Free entry.
            parameters.roomID = RoomData.RoomID.Premiere2;
            parameters.foodID = FoodData.FoodID.FreeS;
            parameters.foodType = FoodData.FoodType.Free;
            // 1000 is the highest FreeS cost, five times Premiere's 200.
            parameters.cost = 1000;
            parameters.duration = 15 * 60;
            parameters.ojisanInterval = 54;
            parameters.obasanInterval = 234;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.FreeS] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere2;
            parameters.foodID = FoodData.FoodID.FreeM;
            parameters.foodType = FoodData.FoodType.Free;
            // 300 on FreeM and 600 on FreeL below. FreeM is half FreeL, as in the other
            // second-tier rooms with a nonzero FreeM cost.
            parameters.cost = 300;
            parameters.duration = 1 * 60 * 60;
            parameters.ojisanInterval = 234;
            parameters.obasanInterval = 468;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "ふつう";
            roomFoods[FoodData.FoodID.FreeM] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere2;
            parameters.foodID = FoodData.FoodID.FreeL;
            parameters.foodType = FoodData.FoodType.Free;
            // 600, the highest FreeL cost.
            parameters.cost = 600;
            parameters.duration = 8 * 60 * 60;
            parameters.ojisanInterval = 468;
            parameters.obasanInterval = 936;
            parameters.maxOjisan = 20;
            parameters.rareOddsUp = 0;
            parameters.rareGuarantee = 0;
            parameters.intervalCaption = "遅い";
            roomFoods[FoodData.FoodID.FreeL] = parameters;

            parameters = new FoodParameters();
            parameters.roomID = RoomData.RoomID.Premiere2;
            parameters.foodID = FoodData.FoodID.Pay;
            parameters.foodType = FoodData.FoodType.Pay;
            parameters.cost = 0;
            parameters.duration = 2 * 60 * 60;
            parameters.ojisanInterval = 1.5f * 60;
            parameters.obasanInterval = 12 * 60;
            parameters.maxOjisan = 24;
            parameters.rareOddsUp = 50;
            parameters.rareGuarantee = 3;
            parameters.intervalCaption = "速い";
            roomFoods[FoodData.FoodID.Pay] = parameters;

            // Stores the last room. The outer map now has 16 keys, each with four food entries.
            // The map is returned as is, and no defaults are filled in for rooms not listed.
            roomFoodParameters[RoomData.RoomID.Premiere2] = roomFoods;
            // ----------------------------------------------------------

            return roomFoodParameters;
        }
    }
}
