/*
 * Row types for the road tables. The classes whose properties carry CsvColumn describe table
 * columns. The RD classes hold the same kinds of values in public fields, which Unity's serializer
 * stores; it does not store auto-properties. SingleRoadIndexRD keeps ID1, the position and Others
 * but has no RowName or ID2. The stuff and LuDeng RD types add a count field.
 */
using UnityEngine;
using System;

[Serializable]
public class RoadIndexData
{
    [CsvColumn]
    public int Id { get; set; }
    [CsvColumn]
    public string IDName { get; set; }

    [CsvColumn]
    public string RoadType { get; set; }

    [CsvColumn]
    public string HardLevel { get; set; }
    [CsvColumn]
    public string ShapeType { get; set; }

    [CsvColumn]
    public string SectionType { get; set; }
    
    [CsvColumn]
    public int SectionNumber { get; set; }

    [CsvColumn]
    public int SectionScene { get; set; }

    [CsvColumn]
    public string RoadStuffList { get; set; }

}

[Serializable]
public class SingleRoadIndex
{
    [CsvColumn]
    public string RowName { get; set; }
    [CsvColumn]
    public int ID1 { get; set; }
    [CsvColumn]
    public int ID2 { get; set; }
    [CsvColumn]
    public float PX { get; set; }
    [CsvColumn]
    public float PY { get; set; }
    [CsvColumn]
    public float PZ { get; set; }
    [CsvColumn]
    public int Others { get; set; }
}

[Serializable]
public class SingleRoadIndexRD
{
    /// <summary>
    /// Uses plain fields rather than CsvColumn properties, so this type is not itself laid out as
    /// table columns.
    /// </summary>
    public int ID1;
    public float PX;
    public float PY;
    public float PZ;
    public int Others;
}

[Serializable]
public class RoadStuffIndexData
{
    [CsvColumn]
    public int Id { get; set; }
    [CsvColumn]
    public string roadStuff { get; set; }
}

[Serializable]
public class RoadStuffIndexRD
{
    public int Id;
    public string roadStuff;
    /// <summary>
    /// Has no counterpart in RoadStuffIndexData, so it is filled by other code rather than read
    /// from the row.
    /// </summary>
    public int roadStuffCount;
}

[Serializable]
public class RoadLuDengIndexData
{
    [CsvColumn]
    public int Id { get; set; }
    [CsvColumn]
    public string LuDeng { get; set; }
}

[Serializable]
public class RoadLuDengIndexRD
{
    public int Id;
    public string roadLuDeng;
    public int roadLuDengCount;
}
