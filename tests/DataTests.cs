/*
 * Loads the road tables and the XML configs through the game's own classes and checks that they
 * hold the rows the game looks up, and that decimal numbers in the configs still parse when the
 * current culture writes a decimal comma.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

// The tables the game loads, each through the first commit's own loader, with the rows its jobs need.
public class DataTests
{
    [Fact]
    public void TheRoadTablesGiveEveryRoadItsSectionsAndTheRoadsARunNeeds()
    {
        var roads = DataManager.RoadIndexs.RowMap.Values.ToList();
        Assert.True(roads.Count > 1);
        foreach (RoadIndexData road in roads) Assert.NotEmpty(DataManager.SingleRoadIndex(road.Id).RowMap);
        Assert.Contains(roads, r => r.ShapeType == "ROAD_WALL");   // the first road
        Assert.Contains(roads, r => r.HardLevel == "ROAD_TUTORIAL");
        Assert.Contains(roads, r => r.ShapeType == "ROAD_PLANE");  // a flight
        Assert.NotEmpty(DataManager.RoadIndexsTest.RowMap);
        Assert.NotEmpty(DataManager.RoadStuffIndex.RowMap);
        Assert.NotEmpty(DataManager.RoadLuDengIndex.RowMap);
    }

    [Fact]
    public void TheXmlConfigsGiveEveryHeroSuitQuestionChestAndOpponent()
    {
        Assert.True(new SuitConfig().SuitConfigInfoMap.ContainsKey("1_2"));
        // The questions come back grouped in turns, so the test sums over all turns: however the
        // split falls, the total must be 5.
        Assert.Equal(5, new QuestionConfig().RandomQuestions(1, 5).Sum(turn => turn.Count));
        Assert.NotEmpty(new ChipConfig().ConfigInfoMap);
        // One entry for each ChestMonsterType value, no more and no fewer.
        Assert.Equal(Enum.GetValues(typeof(ChestMonsterType)).Length, new ChestMonsterConfig().ChestMonsterInfoMap.Count);
        PKNPCConfigInfo pk = new PKNPCConfigInfo();
        // Every NPC type must have a level 1 entry; the keys are levels, as Map[Role1][2] below
        // reads level 2.
        foreach (PKNPCType npc in Enum.GetValues(typeof(PKNPCType))) Assert.Contains(1, pk.Map[npc].Keys);
        Assert.True(pk.GetTurnCount() > 0);
    }

    [Fact]
    public void TheConfigsReadTheirDecimalNumbersOnAPhoneWhoseLocaleWritesADecimalComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma for decimals and a dot for grouping, so "13.2" parsed with the
        // current culture would not give 13.2.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // CurrentCulture stays set on the thread, so it is put back in finally even when an
        // assertion fails.
        try
        {
            NPCProperty level2 = new PKNPCConfigInfo().Map[PKNPCType.Role1][2];
            Assert.Equal(13.2f, level2.NPCRunSpeed);
            Assert.Equal(2.8f, level2.CoinFactor.Key);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
