// The host's part of the example: loads the Lobby, reads one command a line from standard input and
// runs the frames; the game's log lines print as they come.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const string usage = "commands: start, w, a, s, d, swipe X1 Y1 X2 Y2, wait SECONDS, show";

// Must come before LoadScene, which rejects names that are not registered.
HostScenes.Register();
SceneManager.sceneLoaded += name => Console.WriteLine("scene " + name + " loaded");
// This only marks the Lobby as pending. The frame below performs the load at its end, and the
// Lobby's behaviours get Start on the frame after that.
SceneManager.LoadScene("Lobby");
Engine.Frame();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Each word after the first is parsed with the invariant culture, and a non-numeric word
    // becomes NaN so the swipe and wait cases reject it: "wait x" falls through to the usage line.
    var numbers = words.Skip(1).Select(word => float.TryParse(word, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
    switch (words.FirstOrDefault())
    {
        // A blank line leaves no words, so FirstOrDefault gives null and nothing runs.
        case null:
            break;
        case "start":
            // Find sees only active scene objects, so this is null once another scene has replaced
            // the Lobby.
            var lobby = GameObject.Find("Lobby");
            if (lobby == null)
                Console.WriteLine("no Start button in this scene");
            else
                lobby.GetComponent<LobbyController>().OnPressStart();
            // This frame also carries out any scene load requested during the press.
            Engine.Frame();
            break;
        case "w" or "a" or "s" or "d":
            // Parsing ignores case, so "w" becomes KeyCode.W. Press marks the next frame as the
            // key-down frame, and Run(0.1f) holds the key for round(0.1 × 30) = 3 frames before
            // the release.
            var key = Enum.Parse<KeyCode>(words[0], true);
            Input.Press(key);
            Engine.Run(0.1f);
            Input.Release(key);
            break;
        case "swipe" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
            // Each event is queued and delivered only by the following Frame, so the press and the
            // release arrive on separate frames.
            EventSystem.PointerDown(new Vector2(numbers[0], numbers[1]));
            Engine.Frame();
            EventSystem.PointerUp(new Vector2(numbers[2], numbers[3]));
            Engine.Frame();
            break;
        // Run rounds seconds × 30 to whole frames: wait 1 runs 30 frames, and wait 0.01 runs none.
        case "wait" when numbers.Length == 1 && numbers[0] >= 0:
            Engine.Run(numbers[0]);
            break;
        case "show":
            foreach (var gameObject in Engine.Active())
                Console.WriteLine(Describe(gameObject.transform));
            break;
        default:
            Console.WriteLine(usage);
            break;
    }
}

// The text stand-in for the screen: path, world position, z rotation, scale, sprite and colour.
static string Describe(Transform transform)
{
    var path = transform.name;
    for (var parent = transform.parent; parent != null; parent = parent.parent)
        path = parent.name + "/" + path;
    var rotation = transform.rotation;
    // Reads the z rotation as 2·atan2(z, w) in degrees, wrapped into 0 to 359. Euler(0, 0, -90)
    // has z ≈ -0.707 and w ≈ 0.707, which gives -90 and so 270.
    var angle = (Math.Round(2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI) + 360) % 360;
    var image = transform.GetComponent<Image>();
    var look = image == null ? "" : string.Format(CultureInfo.InvariantCulture, " sprite {0} color ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})",
        image.sprite?.name ?? "none", image.color.r, image.color.g, image.color.b, image.color.a);
    // The position shown is the world one, the sum of the parents' positions. Line breaks in names
    // are dropped so each object stays on one output line.
    return string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.#}, {2:0.#}) rotation {3} scale ({4:0.##}, {5:0.##}){6}",
        path.Replace("\n", ""), transform.position.x, transform.position.y, angle, transform.localScale.x, transform.localScale.y, look);
}
