/*
 * Drives the game from the lobby scene: each test starts level 1, either through the lobby
 * controller or by a swipe. It then advances single frames or whole seconds and checks object
 * paths, positions, headings, colors and the static level counter. The helpers keep no state of
 * their own and find objects by name, so they work only after a frame has let those objects
 * appear. Input goes in as pointer down/up pairs or key press/release pairs, and each test ends by
 * requiring an empty error list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the example's scenes and the stand-in's frame loop. Level 1's car drives
/// 3 s a road: up to the junction, then straight on by the school sign, or right by the hospital.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The base constructor has already hooked the log, so messages from registering scenes and
    /// loading the lobby are recorded; the one frame lets the lobby objects exist before a test
    /// looks them up.
    /// </summary>
    public JobTests()
    {
        HostScenes.Register();
        SceneManager.LoadScene("Lobby");
        Engine.Frame();
    }

    /// <summary>
    /// Presses start on the controller directly, without pointer input, then waits for the car.
    /// </summary>
    static Transform StartLevel()
    {
        GameObject.Find("Lobby").GetComponent<LobbyController>().OnPressStart();
        return RunUntilCar();
    }

    /// <summary>
    /// Allows up to ten frames for the car at tile 0x0 to appear; if it is still missing, Find
    /// returns null and reading .transform throws, so the test fails here.
    /// </summary>
    static Transform RunUntilCar()
    {
        for (int i = 0; i < 10 && GameObject.Find("Car 0x0") == null; i++)
            Engine.Frame();
        return GameObject.Find("Car 0x0").transform;
    }

    /// <summary>
    /// Down and up come within one frame; equal points make a tap, which the tap tests rely on.
    /// </summary>
    static void Swipe(float x1, float y1, float x2, float y2)
    {
        EventSystem.PointerDown(new Vector2(x1, y1));
        EventSystem.PointerUp(new Vector2(x2, y2));
        Engine.Frame();
    }

    /// <summary>
    /// True within 1 degree of the given Z angle, e.g. 270 after the right turn and 180 after
    /// turning back.
    /// </summary>
    static bool Faces(Transform car, float angle)
    {
        return Quaternion.Angle(car.rotation, Quaternion.Euler(0, 0, angle)) < 1;
    }

    [Fact]
    public void LobbyStartsLevelOneOnStartOrRightSwipeOnly()
    {
        // Level 2 is set first so the asserts show that starting resets the counter to 1.
        Constants.currentLevel = 2;
        // A vertical swipe, y 900 to 1500, must leave the lobby in place.
        Swipe(540, 900, 540, 1500);
        Assert.NotNull(GameObject.Find("Lobby"));

        Swipe(300, 900, 900, 900);
        Assert.Null(GameObject.Find("Lobby"));
        Assert.NotNull(GameObject.Find("Canvas/Map"));
        Assert.Equal(1, Constants.currentLevel);

        // Repeats the reset check through the start button path.
        SceneManager.LoadScene("Lobby");
        Engine.Frame();
        Constants.currentLevel = 2;
        StartLevel();
        Assert.Equal(1, Constants.currentLevel);
        Assert.Empty(errors);
    }

    [Fact]
    public void LevelOneShowsItsTilesInvisibleSignsGoalAndCar()
    {
        var car = StartLevel();

        Assert.Contains(logs, log => log.EndsWith("map_level_001.json"));
        var map = GameObject.Find("Canvas/Map").transform;
        // Only direct children of Map count, and tiles and signs are then told apart by their
        // components.
        var placed = Engine.Active().Where(gameObject => gameObject.transform.parent == map).ToList();
        var tiles = placed.Where(gameObject => gameObject.GetComponent<DisplayTile>() != null).ToList();
        // Twelve tiles match the 3 by 4 grid that RuleTests reads for level 1.
        Assert.Equal(12, tiles.Count);
        Assert.Contains(tiles, tile => tile.name == "Tile 1x1: C01-03-90" && tile.transform.position.y == 750);
        Assert.All(tiles, tile => Assert.NotNull(tile.transform.Find("Road").GetComponent<Image>().sprite));
        Assert.All(tiles, tile => Assert.NotNull(tile.GetComponent<Image>().sprite));
        var images = placed.Where(gameObject => gameObject.GetComponent<SignScript>() != null).Select(gameObject => gameObject.GetComponent<Image>()).ToList();
        // The first sign, the goal, is opaque; the other three have alpha 0 and stay hidden on the
        // map.
        Assert.Equal(new[] { 1f, 0f, 0f, 0f }, images.Select(image => image.color.a));
        Assert.Equal("goal", images[0].sprite.name);
        // Positions step by 375: 187.5 is tile 0x0's center, then 562.5 and 937.5.
        Assert.Equal((187.5f, 187.5f), (car.position.x, car.position.y));
        Assert.Empty(errors);
    }

    [Fact]
    public void CarKeepsStraightWithoutInputAndReachesTheGoal()
    {
        var car = StartLevel();

        // At 4.5 s the car has passed the junction at y 562.5, with x unchanged and still heading
        // 0, because no turn was asked for.
        Engine.Run(4.5f);
        Assert.Equal(187.5f, car.position.x);
        Assert.True(car.position.y > 562.5f);
        Assert.True(Faces(car, 0));

        Engine.Run(3);
        Assert.True(Faces(car, 270));

        // The drive ends at (562.5, 937.5) and the counter moves on to 2.
        Engine.Run(2);
        Assert.Equal((562.5f, 937.5f), (car.position.x, car.position.y));
        Assert.Equal(2, Constants.currentLevel);
        Assert.Empty(errors);
    }

    [Fact]
    public void CarTurnsBackAtADeadEndThatIsNotTheGoal()
    {
        var car = StartLevel();
        // The roads are cut to the first one after the car exists, so the junction becomes a dead
        // end and the car turns back.
        var map = GameObject.Find("Level").GetComponent<MapLoader>().GetMapData();
        map.roads = map.roads.Take(1).ToArray();

        Engine.Run(4.5f);
        Assert.True(car.position.y < 562.5f);
        Assert.True(Faces(car, 180));
        Assert.Empty(errors);
    }

    [Fact]
    public void SwipeBeforeTheJunctionTakesTheTurnAndLightsItsSignal()
    {
        var car = StartLevel();

        // A right swipe before the junction requests the turn and creates only the right signal.
        Swipe(300, 900, 900, 900);
        Assert.NotNull(GameObject.Find("Car 0x0/TurnSignalRight"));
        Assert.Null(GameObject.Find("Car 0x0/TurnSignalLeft"));

        // Once the turn is made at y 562.5 the car faces 270 and the signal is gone.
        Engine.Run(4.5f);
        Assert.Equal(562.5f, car.position.y);
        Assert.True(Faces(car, 270));
        Assert.Null(GameObject.Find("Car 0x0/TurnSignalRight"));

        Engine.Run(5);
        Assert.Equal(2, Constants.currentLevel);
        Assert.Null(GameObject.Find("Sign goal"));
        Assert.Empty(errors);
    }

    [Fact]
    public void TapOnTheSideOfTheTurnBeforeTheJunctionTakesIt()
    {
        // Loads the map scene directly so the lobby's reset to level 1 is skipped.
        Constants.currentLevel = 2;
        SceneManager.LoadScene(Scenes.MAP);
        var car = RunUntilCar();

        // A tap at x 100, on the left of the screen, chooses the left turn.
        Swipe(100, 900, 100, 900);
        Assert.NotNull(GameObject.Find("Car 0x0/TurnSignalLeft"));

        Engine.Run(4.5f);
        Assert.Equal(562.5f, car.position.x);
        Assert.True(car.position.y > 187.5f);
        Assert.True(Faces(car, 0));
        Assert.Empty(errors);
    }

    [Fact]
    public void SignOfTheRoadDrivenPopsUpUnderGlassForTwoSeconds()
    {
        StartLevel();
        Assert.Null(GameObject.Find("Sign start"));

        // The school sign shows under Glass at a scale between 0.31 and 0.99, not yet at full
        // size; the hospital sign of the other road is not shown.
        Engine.Run(4.5f);
        var sign = GameObject.Find("CanvasUI/Glass/Sign school").transform;
        Assert.InRange(sign.localScale.x, 0.31f, 0.99f);
        Assert.Equal("Signs/school", sign.GetComponent<Image>().sprite.name);
        Assert.Null(GameObject.Find("Sign hospital"));

        // By 6 s the sign is gone.
        Engine.Run(1.5f);
        Assert.Null(GameObject.Find("Sign school"));
        Assert.Empty(errors);
    }

    [Fact]
    public void GoalShowsItsSignAndLoadsLevelTwoThenTheLobby()
    {
        StartLevel();

        // At 10 s the goal sign shows and level 2 is not yet read; 1.5 s later its file is read.
        Engine.Run(10);
        Assert.NotNull(GameObject.Find("CanvasUI/Glass/Sign goal"));
        Assert.DoesNotContain(logs, log => log.EndsWith("map_level_002.json"));

        Engine.Run(1.5f);
        Assert.Contains(logs, log => log.EndsWith("map_level_002.json"));
        Assert.Equal(2, Constants.currentLevel);

        // After 11 more seconds without input the lobby is back.
        Engine.Run(11);
        Assert.NotNull(GameObject.Find("Lobby"));
        Assert.Empty(errors);
    }

    [Fact]
    public void GasBarTurnsYellowThenRedAndRunsOut()
    {
        StartLevel();
        var bar = GameObject.Find("CanvasUI/gasbar(Clone)").GetComponent<Image>();
        var gas = GameObject.Find("HUD").GetComponent<_GasBarController>();

        // Green at 4.5 s, yellow at 6 s, red at 8 s; RunOutGas goes from 0 to 1 between 8 s and
        // 10.5 s.
        Engine.Run(4.5f);
        Assert.Equal(new Color(0, 1, 0), bar.color);
        Engine.Run(1.5f);
        Assert.Equal(new Color(1, 1, 0), bar.color);
        Engine.Run(2);
        Assert.Equal(new Color(1, 0, 0), bar.color);
        Assert.Equal(0f, gas.RunOutGas);
        Engine.Run(2.5f);
        Assert.Equal(1f, gas.RunOutGas);
        Assert.Empty(errors);
    }

    [Fact]
    public void PanelIsSpawnedUnderCanvasUI()
    {
        StartLevel();

        Assert.NotNull(GameObject.Find("CanvasUI/panel(Clone)"));
        Assert.Empty(errors);
    }

    [Fact]
    public void WheelSwingsRightOnDAndLeftOnAThenReturnsUpright()
    {
        StartLevel();
        var wheel = GameObject.Find("CanvasUI/wheel(Clone)").transform;

        // D must tilt the wheel to negative z and A to positive; for Z turns under 180 degrees,
        // the sign of rotation.z matches the sign of the angle.
        foreach (var (key, side) in new[] { (KeyCode.D, -1), (KeyCode.A, 1) })
        {
            var widest = 0f;
            // The key is held for three frames only, yet within 30 frames the wheel must swing
            // past 88 degrees and come back.
            Input.Press(key);
            for (int frame = 0; frame < 30; frame++)
            {
                if (frame == 3)
                    Input.Release(key);
                Engine.Frame();
                var angle = Quaternion.Angle(wheel.rotation, Quaternion.identity);
                widest = Math.Max(widest, angle);
                // Each frame the wheel is upright or tilted to the key's side, never to the other
                // side.
                Assert.True(angle < 1 || Math.Sign(wheel.rotation.z) == side);
            }
            // The step past 89 degrees turns back within the same frame, so 88.6 is the widest seen.
            Assert.True(widest > 88);
            Assert.True(Quaternion.Angle(wheel.rotation, Quaternion.identity) < 1);
        }
        Assert.Empty(errors);
    }

    [Fact]
    public void InputTurnsSwipesTapsAndKeysIntoEvents()
    {
        StartLevel();
        var events = new List<string>();
        InputScreen.OnSwipeInputDelegate onSwipe = name => events.Add("swipe " + name);
        InputScreen.OnTapInputDelegate onTap = name => events.Add("tap " + name);
        // The delegates are static, so the handlers are removed before asserting to keep them from
        // firing in later tests.
        InputScreen.swipeInputDelegate += onSwipe;
        InputScreen.tapInputDelegate += onTap;

        // Screen y grows upward, so 900 to 1400 is Up.
        Swipe(500, 900, 500, 1400);
        Swipe(500, 900, 500, 400);
        Swipe(500, 900, 0, 900);
        Swipe(500, 900, 1000, 900);
        // A move of 5 by 10 pixels counts as a tap, named by the side of the screen: x 900 gives
        // Right and x 100 gives Left.
        Swipe(900, 900, 905, 910);
        Swipe(100, 900, 100, 900);
        // W, A, S and D map to the swipes Up, Left, Down and Right.
        foreach (var key in new[] { KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D })
        {
            Input.Press(key);
            Engine.Run(0.1f);
            Input.Release(key);
        }
        InputScreen.swipeInputDelegate -= onSwipe;
        InputScreen.tapInputDelegate -= onTap;

        Assert.Equal(new[] { "swipe Up", "swipe Down", "swipe Left", "swipe Right", "tap Right", "tap Left", "swipe Up", "swipe Left", "swipe Down", "swipe Right" }, events);
        Assert.Empty(errors);
    }
}
