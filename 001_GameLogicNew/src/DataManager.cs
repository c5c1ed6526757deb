/*
 * Loads road tables from Resources on first use and keeps them in static fields, so later calls
 * return the same CsvData. SingleRoadIndex keeps one table per road id in a dictionary. Every load
 * goes through loadResource, which builds a CsvData from the asset's text and a column name, then
 * unloads the asset.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataManager
{
    //道路id表（新）
    private static CsvData<RoadIndexData> _roadIndexs;
    public static CsvData<RoadIndexData> RoadIndexs {
        get
        {
            if (_roadIndexs == null)
            {
                _roadIndexs = loadResource<RoadIndexData>("RoadData/all_road_id_index", "Id");
            }
            return _roadIndexs;
        }
    }

    //道路id表（新）
    private static CsvData<RoadIndexData> _roadIndexsTest;
    /// <summary>
    /// Same row type as RoadIndexs but read from a different asset, with its own cache.
    /// </summary>
    public static CsvData<RoadIndexData> RoadIndexsTest
    {
        get
        {
            if (_roadIndexsTest == null)
            {
                _roadIndexsTest = loadResource<RoadIndexData>("RoadData/all_road_id_index1", "Id");
            }
            return _roadIndexsTest;
        }
    }

    //单独道路数据（新）
    private static Dictionary<int, CsvData<SingleRoadIndex>> _singleRoadIndex;
    public static CsvData<SingleRoadIndex> SingleRoadIndex(int _roadId)
    {

        CsvData<SingleRoadIndex> tempReturnValue = null;
        if (_singleRoadIndex == null)
        {
            _singleRoadIndex = new Dictionary<int, CsvData<SingleRoadIndex>>();
        }
        // A road id is loaded at most once; repeat calls return the stored table.
        if (_singleRoadIndex.ContainsKey(_roadId))
        {
            tempReturnValue = _singleRoadIndex[_roadId] ;
        }
        else
        {
            // For road id 12 this reads "RoadData/AllRoads/road_12_index" and passes "RowName" as
            // the field name. If the load throws, nothing is added, so the next call tries again.
            tempReturnValue = loadResource<SingleRoadIndex>("RoadData/AllRoads/road_" + _roadId + "_index", "RowName");
            _singleRoadIndex.Add(_roadId, tempReturnValue);
        }

        return tempReturnValue;
    }



    //道路配件表格（新）
    private static CsvData<RoadStuffIndexData> _roadStuffIndes;
    public static CsvData<RoadStuffIndexData> RoadStuffIndex
    {
        get
        {
            if (_roadStuffIndes == null)
            {
                _roadStuffIndes = loadResource<RoadStuffIndexData>("RoadData/all_road_Stuff_index", "Id");
            }
            return _roadStuffIndes;
        }
    }

    //道路路灯表格（新）
    private static CsvData<RoadLuDengIndexData> _roadLuDengIndes;
    public static CsvData<RoadLuDengIndexData> RoadLuDengIndex
    {
        get
        {
            if (_roadLuDengIndes == null)
            {
                _roadLuDengIndes = loadResource<RoadLuDengIndexData>("RoadData/all_road_LuDeng_index", "Id");
            }
            return _roadLuDengIndes;
        }
    }

    private static CsvData<T> loadResource<T>(string _pathName, string _fieldName = "Id") where T : new()
    {
        // If no asset exists at the path, Resources.Load returns null and text.text throws.
        TextAsset text = Resources.Load<TextAsset>(_pathName) as TextAsset;
        CsvData<T> config = new CsvData<T>(text.text, _fieldName);
        // CsvData has already been built from the text string, so the asset itself is no longer
        // needed.
        Resources.UnloadAsset(text);

        return config;
    }
}
