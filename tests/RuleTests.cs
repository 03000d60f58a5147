/*
 * Unit checks of tile codes, tile formats, road equality, map grid layout and the map loader,
 * together with the base class that both test classes inherit. The base class subscribes to
 * Unity's log callback when it is built and unsubscribes in Dispose, which xUnit calls after each
 * test. Messages are split by type into errors and logs. Parallel runs are turned off for the
 * assembly because the tests share scenes, static delegates and the static level counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Records what the game logs, so tests can see its errors.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Only LogType.Error goes to errors; Exception, Assert, Warning and Log all go here.
    /// </summary>
    protected readonly List<string> logs = new List<string>();
    protected readonly List<string> errors = new List<string>();

    protected GameTest()
    {
        // Subscribing here captures messages logged by derived constructors, such as the lobby
        // load.
        Application.logMessageReceived += Record;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Record;
    }

    void Record(string condition, string stackTrace, LogType type)
    {
        (type == LogType.Error ? errors : logs).Add(condition);
    }
}

public class RuleTests : GameTest
{
    [Fact]
    public void TileCodeGivesStyleModelFormatAndRotation()
    {
        // B07-03-270 gives beach, model 7, format 3, rotation 270, and format 3 has two roads; the
        // unknown letter X throws.
        var tile = new Tile("B07-03-270");

        Assert.Equal(("beach", 7, 3, 270), (tile.style, tile.styleModel, tile.format, tile.rotation));
        Assert.Equal(2, tile.tileFormat.roads.Count);
        Assert.Throws<KeyNotFoundException>(() => new Tile("X01-00-0"));
    }

    [Fact]
    public void TileFormatListsItsRoadsAndRejectsUnknownFormats()
    {
        // Format 3 has roads (0,0)-(1,0) and (0,0)-(0,1), format 0 has none, and 15 is unknown.
        var roads = new TileFormat(3).roads.Select(road => (road.point1.x, road.point1.y, road.point2.x, road.point2.y));

        Assert.Equal(new[] { (0f, 0f, 1f, 0f), (0f, 0f, 0f, 1f) }, roads);
        Assert.Empty(new TileFormat(0).roads);
        Assert.Throws<KeyNotFoundException>(() => new TileFormat(15));
    }

    [Fact]
    public void RoadsAreEqualEitherWayRound()
    {
        var road = new Road2(new RoadPoint(0, 1), new RoadPoint(1, 1));

        Assert.True(road.IsEqual(new Road2(new RoadPoint(0, 1), new RoadPoint(1, 1))));
        Assert.True(road.IsEqual(new Road2(new RoadPoint(1, 1), new RoadPoint(0, 1))));
        Assert.False(road.IsEqual(new Road2(new RoadPoint(0, 1), new RoadPoint(0, 2))));
    }

    [Fact]
    public void SetTilesStoresColumnThenRow()
    {
        var map = new MapData
        {
            rows = new[]
            {
                new MapData.MapRow { tiles = new[] { "C01-00-0", "F01-00-0", "B01-00-0" } },
                new MapData.MapRow { tiles = new[] { "L01-00-0", "L02-02-90", "L03-00-0" } },
            }
        };

        // tiles is [column, row], so B01, third in the first row, sits at [2,0].
        map.SetTiles();

        Assert.Equal((3, 2), (map.tiles.GetLength(0), map.tiles.GetLength(1)));
        Assert.Equal("B01-00-0", map.tiles[2, 0].code);
        Assert.Equal("L02-02-90", map.tiles[1, 1].code);
    }

    [Fact]
    public void MapLoaderReadsTheLevelFile()
    {
        var loader = new GameObject("loader").AddComponent<MapLoader>();

        loader.LoadMapData(1);
        // Loading completes after one frame.
        Engine.Frame();

        Assert.True(loader.GetIsReady());
        var map = loader.GetMapData();
        Assert.Equal((3, 4), (map.tiles.GetLength(0), map.tiles.GetLength(1)));
        Assert.Equal("school", map.signs[1].image);
        Assert.Equal(5, map.roads.Length);
        Assert.Empty(errors);
        UnityEngine.Object.Destroy(loader.gameObject);
    }

    [Fact]
    public void MapLoaderWithoutItsFileIsReadyWithNoMapAndLogsAnError()
    {
        var loader = new GameObject("loader").AddComponent<MapLoader>();

        loader.LoadMapData(9);
        Engine.Frame();

        // Readiness is still set on failure, with null map data, so callers must check the map
        // itself.
        Assert.True(loader.GetIsReady());
        Assert.Null(loader.GetMapData());
        Assert.Contains("Cannot load map file!", errors);
        UnityEngine.Object.Destroy(loader.gameObject);
    }
}
