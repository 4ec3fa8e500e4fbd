/*
 * Gives static, lazily built access to the ojisan, food and room parameter tables and declares the
 * record types they hold. Each property builds its table through the matching Output class on
 * first read. Every later read returns that same dictionary, so changes callers make to it last
 * for the rest of the run.
 */
using UnityEngine;
using System.Collections.Generic;
using ConvertParameters;

// パラメーターデータを管理する.
public class Param
{

    private static Dictionary<int, OjisanParameters> _ojisanParameters;
    private static Dictionary<RoomData.RoomID, Dictionary<FoodData.FoodID, FoodParameters>> _foodParameters;
    private static Dictionary<RoomData.RoomID, RoomParameters> _roomParameters;

    // おじさん設計図を返す.
    public static Dictionary<int, OjisanParameters> ojisan
    {
        get
        {
            // Only null triggers a build, so if GetData returned null the build would repeat on
            // every read.
            if(_ojisanParameters == null)
            {
                ConvertParameters.OutputOjisan outputOjisan = new ConvertParameters.OutputOjisan();
                _ojisanParameters = outputOjisan.GetData();
                outputOjisan = null;
            }
            return _ojisanParameters;
        }
    }

    /// <summary>
    /// The outer key is the room and the inner key the food id, so a lookup takes both, as in
    /// food[room][foodId].
    /// </summary>
    public static Dictionary<RoomData.RoomID, Dictionary<FoodData.FoodID, FoodParameters>> food
    {
        get
        {
            if(_foodParameters == null)
            {
                ConvertParameters.OutputFood outputFood = new ConvertParameters.OutputFood();
                _foodParameters = outputFood.GetData();
                outputFood = null;
            }

            return _foodParameters;
        }
    }

    public static Dictionary<RoomData.RoomID, RoomParameters> room
    {
        get
        {
            // Gives the OutputRoom table; its first nine rooms use the first-tier thresholds and
            // the rest use the 2nd pair.
            if(_roomParameters == null)
            {
                ConvertParameters.OutputRoom outputRoom = new ConvertParameters.OutputRoom();
                _roomParameters = outputRoom.GetData();
                outputRoom = null;
            }
            return _roomParameters;
        }
    }

   
}

/// <summary>
/// Serializable lets Unity store these records as fields of its own serialized objects.
/// </summary>
[System.Serializable]
public class RoomParameters
{
    public RoomData.RoomID roomID;
    public int id;
    public string name;
    /// <summary>
    /// OutputRoom sets this pair for its first nine rooms and zero for the rest.
    /// </summary>
    public int unlockHappyPoint;
    public int unlockCatchPoint;
    /// <summary>
    /// This pair is nonzero only for the rooms whose names end in 2.
    /// </summary>
    public int unlockHappyPoint2nd;
    public int unlockCatchPoint2nd;
}

/// <summary>
/// Food parameters of one room, written by OutputFood.
/// </summary>
[System.Serializable]
public class FoodParameters
{
    public RoomData.RoomID roomID;
    public FoodData.FoodID foodID;
    public FoodData.FoodType foodType;
    public int cost;
    // 効果時間(秒)
    public int duration;
    // おじさんの出現間隔(秒)
    public float ojisanInterval;
    // おばさんの出現間隔(秒)
    public int obasanInterval;
    public int maxOjisan;
    public int rareOddsUp;
    public int rareGuarantee;
    public string intervalCaption;
}

/// <summary>
/// Ojisan parameters, written by OutputOjisan.
/// </summary>
[System.Serializable]
public class OjisanParameters
{
    /// <summary>
    /// An unset speedType field holds 0, which is Slow.
    /// </summary>
    public enum SpeedType
    {
        Slow,
        Normal,
        Fast,
        VeryFast,
        MaxSpeed,
    }

    public int id;
    public RoomData.RoomID roomID;
    public string name;
    public int unlockLevel;
    public bool isRare;
    public int oddsCloseMorning;
    public int oddsOpenMorning;
    public int oddsCloseDaytime;
    public int oddsOpenDaytime;
    public int oddsCloseNight;
    public int oddsOpenNight;
    public int happyPoint;
    public int catchPoint;
    public string caption;
    public string report;
    public int omikujiPoint;
    public string omikujiMessage;
    public string nameText;
    public string vcExit;
    public string vcBook;
    public string snsLink;
    public string voicePitch;
    public string ojisanSize;
    public SpeedType speedType;
    public bool isEffectAngry;
    public bool isEffectShock;
    public bool isEffectHeart;
    public bool isEffectSweat;
    public bool isEffectJoy;
    public bool isCharacterPeep;
    public bool isCharacterHungry;
    public bool isCharacterMob;
    public bool isCharacterFollow;
    public bool isCharacterHidden;
    public bool isCharacterStandOut;
}
