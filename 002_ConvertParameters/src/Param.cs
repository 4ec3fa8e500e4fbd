using UnityEngine;
using System.Collections.Generic;
using ConvertParameters;

// パラメーターデータを管理する.
public class Param
{

    /// <summary>
    /// Each cache starts null and is filled once, on first access, by its property.
    /// </summary>
    private static Dictionary<int, OjisanParameters> _ojisanParamerters;
    private static Dictionary<RoomData.RoomID, Dictionary<FoodData.FoodID, FoodParameters>> _foodParameters;
    private static Dictionary<RoomData.RoomID, RoomParameters> _roomParameters;

    // おじさん設計図を返す.
    public static Dictionary<int, OjisanParameters> ojisan
    {
        get
        {
            // The table is built on the first read and the same dictionary is returned afterwards,
            // so edits made by callers persist for the whole run.
            if(_ojisanParamerters == null)
            {
                ConvertParameters.OutputOjisan outputOjisan = new ConvertParameters.OutputOjisan();
                _ojisanParamerters = outputOjisan.GetData();
                outputOjisan = null;
            }
            return _ojisanParamerters;
        }
    }

    /// <summary>
    /// Keyed first by room and then by food.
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

    /// <summary>
    /// Room unlock thresholds, built by OutputRoom.GetData on first use.
    /// </summary>
    public static Dictionary<RoomData.RoomID, RoomParameters> room
    {
        get
        {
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
/// Serializable lets Unity serialize these fields.
/// </summary>
[System.Serializable]
public class RoomParameters
{
    public RoomData.RoomID roomID;
    public int id;
    public string name;
    /// <summary>
    /// The unlock point fields hold the first-set thresholds; the 2nd pair is used for the added
    /// record page.
    /// </summary>
    public int unlockHappyPoint;
    public int unlockCatchPoint;
    public int unlockHappyPoint2nd;
    public int unlockCatchPoint2nd;
}
