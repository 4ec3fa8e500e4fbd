/*
 * Builds the swf resource paths and symbol names used to pick movie clips. A RoomID maps to a room
 * name, which forms the character swf path; GetUri joins that path and a symbol name with a colon.
 * The other helpers turn ojisan ids, effects, foods, item numbers, lights and shaku states into
 * symbol names. An enum value without a case gives an empty string.
 */
using UnityEngine;
using RoomID = RoomData.RoomID;
using OjisanEffect = OjisanBehaviour.OjisanEffect;

public class MovieClipBehaviourUtil
{
    public const string SwfPathShaku = "SwfResources/Tutorial/shaku_yumiko.swf";
    public enum Light
    {
        Blue,
        Yellow,
        White,
        LightFireflyType1,
        LightFireflyType2,
        LightFireflyType3,
    }
    public enum Shaku
    {
        Default,
        Speak, // swf解説モード
        Wink, // ウインク
        WinkSpeak
    }

    public MovieClipBehaviourUtil()
    {
    }

    /// <summary>
    /// Unlike ChangeActive, this has no null check, so behaviour must not be null.
    /// </summary>
    public static bool IsActive(MovieClipBehaviour behaviour)
    {
        return behaviour.gameObject.active;
    }
    public static void ChangeActive(ref MovieClipBehaviour behaviour, bool isActive)
    {
        if( (behaviour != null) && ( behaviour.gameObject.active != isActive ) )
        {
            behaviour.gameObject.active = isActive;
        }
    }
    /// <summary>
    /// Each second-area room maps to the same name as its first-area room, so both share one swf. A
    /// RoomID not listed returns an empty string.
    /// </summary>
    public static string GetNameFromRoomID(RoomID roomID)
    {
        string name = string.Empty;
        switch (roomID)
        {
            case RoomID.Plant   : name = "plant"   ; break;
            case RoomID.Health  : name = "health"  ; break;
            case RoomID.Love    : name = "love"    ; break;
            case RoomID.Learning: name = "learning"; break;
            case RoomID.Work    : name = "work"    ; break;
            case RoomID.Animal  : name = "animal"  ; break;
            case RoomID.Sickness: name = "sickness"; break;
            case RoomID.Safety  : name = "safety"  ; break;
            case RoomID.Premiere : name = "premiere" ; break;

            case RoomID.Plant2   : name = "plant"   ; break;
            case RoomID.Health2  : name = "health"  ; break;
            case RoomID.Love2    : name = "love"    ; break;
            case RoomID.Learning2: name = "learning"; break;
            case RoomID.Work2    : name = "work"    ; break;
            case RoomID.Animal2  : name = "animal"  ; break;
            case RoomID.Sickness2: name = "sickness"; break;
            case RoomID.Safety2  : name = "safety"  ; break;
            case RoomID.Premiere2 : name = "premiere" ; break;
        }
        return name;
    }
    public static string GetSwfPath(RoomID roomID)
    {
        // RoomID.Love2 gives "SwfResources/Character/room_love.swf".
        return string.Format("SwfResources/Character/room_{0}.swf", GetNameFromRoomID(roomID));
    }
    public static string GetUri(RoomID roomID, string symbolName)
    {
        // GetUri(RoomID.Plant, "oji_3_def") gives
        // "SwfResources/Character/room_plant.swf:oji_3_def".
        return GetSwfPath(roomID)+":"+symbolName;
    }

    public static string GetSymbolNameOjisan(int ojisanID)
    {
        // Ids 55 to 108 are shifted down by 54 to reuse symbols 1 to 54. Id 60 gives "oji_6_def",
        // while 54 and 109 keep their own numbers.
        if (ojisanID >= 55 && ojisanID <= 108)
        {
            return string.Format("oji_{0}_def", ojisanID-54);
        }
        else
        {
            return string.Format("oji_{0}_def", ojisanID);
        }
    }
    /// <summary>
    /// Uses the same 55-to-108 shift as GetSymbolNameOjisan, with the "_move" suffix.
    /// </summary>
    public static string GetSymbolNameOjisanMove(int ojisanID)
    {
        if (ojisanID >= 55 && ojisanID <= 108)
        {
            return string.Format("oji_{0}_move", ojisanID-54);
        }
        else
        {
            return string.Format("oji_{0}_move", ojisanID);
        }
    }
    /// <summary>
    /// Uses the same id shift again, with the "_run" suffix.
    /// </summary>
    public static string GetSymbolNameOjisanRun(int ojisanID)
    {
        if (ojisanID >= 55 && ojisanID <= 108)
        {
            return string.Format("oji_{0}_run", ojisanID-54);
        }
        else
        {
            return string.Format("oji_{0}_run", ojisanID);
        }
    }
    public static string GetSymbolNameObasan()
    {
        return "oba_def";
    }
    public static string GetSymbolNameRun()
    {
        return "eff_run";
    }
    public static string GetSymbolNameDust()
    {
        return "eff_dust";
    }
    /// <summary>
    /// Only the four effects listed here have symbols; any other value returns an empty string.
    /// </summary>
    public static string GetSymbolNameEffect(OjisanEffect effect)
    {
        string symbolName = string.Empty;
        switch (effect)
        {
            case OjisanEffect.Shock: symbolName = "eff_shock"; break;
            case OjisanEffect.Angry: symbolName = "eff_angry"; break;
            case OjisanEffect.Heart: symbolName = "eff_heart"; break;
            case OjisanEffect.Sweat: symbolName = "eff_sweat"; break;
        }
        return symbolName;
    }
    /// <summary>
    /// Each food id maps to one item symbol; ids not listed give an empty string.
    /// </summary>
    public static string GetSymbolNameFood(FoodData.FoodID foodID)
    {
        string symbolName = string.Empty;
        switch (foodID)
        {
            case FoodData.FoodID.FreeS: symbolName = "item_s"; break;
            case FoodData.FoodID.FreeM: symbolName = "item_m"; break;
            case FoodData.FoodID.FreeL: symbolName = "item_l"; break;
            case FoodData.FoodID.Pay:   symbolName = "item_g"; break;
        }
        return symbolName;
    }
    /// <summary>
    /// Item number 3 gives "item_3", with no range check.
    /// </summary>
    public static string GetSymbolNameItem(int itemNum)
    {
        return "item_"+itemNum.ToString();
    }
    /// <summary>
    /// Only Blue, Yellow and White have cases; the three firefly values return an empty string.
    /// </summary>
    public static string GetSymbolNameLight(Light light)
    {
        string symbolName = string.Empty;
        switch (light)
        {
            case Light.Blue  : symbolName = "light_b"; break;
            case Light.Yellow: symbolName = "light_y"; break;
            case Light.White : symbolName = "light_w"; break;
        }
        return symbolName;
    }
    public static string GetSymbolNameShaku(Shaku shaku)
    {
        string symbolName = string.Empty;
        switch (shaku)
        {
            case Shaku.Default   : symbolName = "shaku_def";  break;
            case Shaku.Speak     : symbolName = "shaku_speak";  break;
            case Shaku.Wink      : symbolName = "shaku_wink";  break;
            case Shaku.WinkSpeak : symbolName = "shaku_wink_speak";  break;
        }
        return symbolName;
    }
}
