// The host's part: builds the Lobby and Level scenes, objects, components and prefabs, which a
// Unity project keeps as scene files. The example and the tests register them the same way.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class HostScenes
{
    /// <summary>
    /// Must run before any LoadScene call, since SceneManager only accepts registered names and
    /// otherwise logs an error and loads nothing. The Lobby builder makes a single root object, and
    /// the map scene name is bound to BuildLevel.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Lobby", () => new GameObject("Lobby", typeof(LobbyController), typeof(InputScreen)));
        SceneManager.Register(Scenes.MAP, BuildLevel);
    }

    /// <summary>
    /// Runs inside SceneManager.LoadPending at the end of a frame, after the old scene's root
    /// objects are removed, so the behaviours created here get Start on the following frame.
    /// </summary>
    static void BuildLevel()
    {
        Child(new GameObject("Canvas").transform, "Map", true);
        Child(new GameObject("CanvasUI").transform, "Glass", true);

        // The scripts' prefab fields hold the template's Transform. Road sits under the tile root,
        // so each clone of the tile carries its own Road.
        var tile = Prefab("tile", Constants.TILE_SIZE, typeof(Image), typeof(DisplayTile));
        Child(tile, "Road", true, typeof(Image));
        var car = Prefab("car", 100, typeof(Image), typeof(CarScript), typeof(Collider2D), typeof(Camera));
        // The turn signals start inactive, so they are left out of Active and out of every frame
        // until they are set active.
        Child(car, "TurnSignalRight", false, typeof(Image));
        Child(car, "TurnSignalLeft", false, typeof(Image));

        var level = new GameObject("Level", typeof(MapController), typeof(MapLoader));
        var displayMap = level.AddComponent<DisplayMap>();
        displayMap.tilePrefab = tile;
        displayMap.monumentPrefab = Prefab("monument", 100, typeof(Image), typeof(SignScript), typeof(Collider2D));
        level.AddComponent<MovementController>().signUIPrefab = Prefab("sign", 200, typeof(Image), typeof(DisplaySign));
        level.AddComponent<DisplayCar>().carPrefab = car;

        new GameObject("Input", typeof(InputScreen));

        var hud = new GameObject("HUD");
        var gasBar = hud.AddComponent<_GasBarController>();
        gasBar.GasBarPreFab = Prefab("gasbar", 60, typeof(Image));
        gasBar.GasBombPreFab = Prefab("gasbomb", 80, typeof(Image));
        hud.AddComponent<_WheelController>().WheelPreFab = Prefab("wheel", 200, typeof(Image));
        hud.AddComponent<_DisplayPanel>().PanelPreFab = Prefab("panel", 300, typeof(Image));
    }

    /// <summary>
    /// The isPrefab flag keeps this template out of Active, Find and collision. The square
    /// sizeDelta sets its rect, which is the box that Collider2D overlap uses: size 100 spans -50
    /// to 50 on each axis.
    /// </summary>
    static Transform Prefab(string name, float size, params Type[] components)
    {
        var prefab = new GameObject(name, components) { isPrefab = true };
        ((RectTransform)prefab.transform).sizeDelta = new Vector2(size, size);
        return prefab.transform;
    }

    /// <summary>
    /// The new child and its parent both sit at the origin here, so SetParent, which keeps world
    /// position, leaves the local position at zero. An inactive child also hides everything under
    /// it.
    /// </summary>
    static void Child(Transform parent, string name, bool active, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent);
        child.SetActive(active);
    }
}
