/// <summary>
/// Road ids: the numbers of the road id table (RoadIndexData.Id), 10000 and up, grouped by thousands
/// (RoadInfo.Clone falls back id by id; Imitation maps the 14000, 15000 and 16000 ranges of the PK
/// roads onto 10000, 11000 and 12000, and reads a PK road's name as "X_PK_Shape_Hardness"). The code
/// names no road itself: ids come from the road tables, and the names the PK config lists are members
/// that the road data adds here.
/// </summary>
public enum RoadID
{
}
