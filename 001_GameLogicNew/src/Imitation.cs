/*
 * Derives a road's setup from its RoadID enum name: the second underscore-separated part must be
 * PK and the third a shape code found in sectionMap, which fixes shape, section type and
 * difficulty. InitRoadInfo builds a left-turning RoadInfo from these, then fills its sections and
 * contents from an existing road through Clone. RoadInfo also runs CorrectConfig on every section
 * it adds. CorrectTriggerType picks the turn trigger for the next road's shape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Imitation
{
    /// <summary>
    /// Case-sensitive shape codes; each X2Y code maps to the transition shape from X to Y.
    /// </summary>
    private IDictionary<string, RoadShapeType> sectionMap;

    public Imitation()
    {
        IDictionary<string, RoadShapeType> temp = new Dictionary<string, RoadShapeType>();

        temp.Add("H2W", RoadShapeType.ROAD_HIGH_TO_WALL);
        temp.Add("W2H", RoadShapeType.ROAD_WALL_TO_HIGH);
        temp.Add("Wall", RoadShapeType.ROAD_WALL);
        temp.Add("High", RoadShapeType.ROAD_HIGH);
        temp.Add("Low", RoadShapeType.ROAD_LOW);
        temp.Add("Forest", RoadShapeType.ROAD_FOREST);
        temp.Add("L2F", RoadShapeType.ROAD_LOW_TO_FOREST);
        temp.Add("F2L", RoadShapeType.ROAD_FOREST_TO_LOW);
        temp.Add("W2L", RoadShapeType.ROAD_WALL_TO_LOW);
        temp.Add("L2W", RoadShapeType.ROAD_LOW_TO_WALL);
        temp.Add("W2F", RoadShapeType.ROAD_WALL_TO_FOREST);
        temp.Add("F2W", RoadShapeType.ROAD_FOREST_TO_WALL);
        temp.Add("H2F", RoadShapeType.ROAD_HIGH_TO_FOREST);
        temp.Add("F2H", RoadShapeType.ROAD_FOREST_TO_HIGH);
        temp.Add("H2L", RoadShapeType.ROAD_HIGH_TO_LOW);
        temp.Add("L2H", RoadShapeType.ROAD_LOW_TO_HIGH);

        sectionMap = temp;
    }

    public RoadInfo InitRoadInfo(RoadID _id)
    {
        string id = _id.ToString();
        RoadHardLevel hardLevel;
        // The uppercased copy is used only for the difficulty search; the split and the shape
        // lookup use the original casing.
        string ID = id.ToUpper();

        if (ID.Contains("SIMPLE"))
        {
            hardLevel = RoadHardLevel.ROAD_SIMPLE;
        }
        else if (ID.Contains("NORMAL"))
        {
            hardLevel = RoadHardLevel.ROAD_NORMAL;
        }
        else if (ID.Contains("VERYHARD"))
        {
            hardLevel = RoadHardLevel.ROAD_VERYHARD;
        }
        else if (ID.Contains("HARD"))
        {
            hardLevel = RoadHardLevel.ROAD_HARD;
        }
        else
        {
            hardLevel = RoadHardLevel.ROAD_SIMPLE;
        }
        RoadShapeType tempShape = RoadShapeType.ROAD_WALL;
        // Example: a name X_PK_L2F splits into X, PK and L2F, giving ROAD_LOW_TO_FOREST.
        string[] data = id.Split('_');
        if (data.Length < 3)
        {
            return null;
        }

        if (!data[1].Equals("PK"))
        {
            return null;
        }
        string key = data[2];
        if (sectionMap.ContainsKey(key))
        {
            tempShape = sectionMap[key];
        }
        else
        {
            return null;
        }

        // The key is known to be in sectionMap, so the result depends only on it: Wall gives
        // SECTION_SNOW_COMPLETE, the other plain shapes their complete types, and every X2Y code
        // SECTION_TRANS_1.
        SectionType sectionType = CorrectConfig(_id, SectionType.SECTION_SNOW_COMPLETE);

        RoadInfo info = new RoadInfo(_id, RoadType.ROAD_LEFT, hardLevel, tempShape);

        // Ids of 14000 and up are moved down to another range. Example: 16023 becomes 12023, 15007
        // becomes 11007 and 14500 becomes 10500; ids below 14000 stay as they are.
        int headLevel = (int)_id / 1000;
        int roadId = (int)_id;
        if (headLevel >= 16)
        {
            roadId = ((int)_id % 1000) + 12000;
        }
        else if (headLevel == 15)
        {
            roadId = ((int)_id % 1000) + 11000;
        }
        else if (headLevel == 14)
        {
            roadId = ((int)_id % 1000) + 10000;
        }

        // Clone makes one section of sectionType per section of the source road and copies that
        // road's lists. If no road exists at or below that id, the info keeps no sections.
        info.Clone(sectionType, (RoadID)roadId);

        return info;
    }

    /// <summary>
    /// Names that are not PK names, or whose third part matches no case, return _type unchanged.
    /// </summary>
    public SectionType CorrectConfig(RoadID _id, SectionType _type)
    {
        SectionType tempType = _type;

        string[] data = _id.ToString().Split('_');
        if (data.Length < 3 || !data[1].Equals("PK"))
        {
            return _type;
        }
        if (data[2].Equals("Wall") && _type != SectionType.SECTION_SNOW_COMPLETE)
        {
            tempType = SectionType.SECTION_SNOW_COMPLETE;
        }
        else if (data[2].Equals("High") && _type != SectionType.SECTION_HIGH_COMPLETE)
        {
            tempType = SectionType.SECTION_HIGH_COMPLETE;
        }
        else if (data[2].Equals("Low") && _type != SectionType.SECTION_LOW_COMPLETE)
        {
            tempType = SectionType.SECTION_LOW_COMPLETE;
        }
        else if (data[2].Equals("Forest") && _type != SectionType.SECTION_NORMAL_COMPLETE)
        {
            tempType = SectionType.SECTION_NORMAL_COMPLETE;
        }
        else if (data[2].Contains("2") && _type != SectionType.SECTION_TRANS_1)
        {
            tempType = SectionType.SECTION_TRANS_1;
        }
        return tempType;
    }

    /// <summary>
    /// 矫正默认拐点类型
    /// </summary>
    /// <param name="_nextRST"></param>
    /// <param name="_curBlockID"></param>
    /// <returns></returns>
    public BlockID CorrectTriggerType(RoadShapeType _nextRST, BlockID _curBlockID)
    {
        // An enter-land trigger is kept whatever shape comes next.
        if (_curBlockID == BlockID.TRIGGER_ENTER_LAND)
        {
            return _curBlockID;
        }

        if (_nextRST == RoadShapeType.ROAD_FOREST)
        {
            return BlockID.TRIGGER_ENTER_FOREST;
        }
        else if (_nextRST == RoadShapeType.ROAD_HIGH)
        {
            return BlockID.TRIGGER_ENTER_SEA;
        }
        else if (_nextRST == RoadShapeType.ROAD_LOW)
        {
            return BlockID.TRIGGER_ENTER_BEACH;
        }
        else if (_nextRST == RoadShapeType.ROAD_WALL)
        {
            return BlockID.TRIGGER_ENTER_LAND;
        }
        else
        {
            // Transition shapes and any other value get the portal trigger.
            return BlockID.TRIGGER_ENTER_PORTAL;
        }
    }
}
