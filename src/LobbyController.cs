/*
 * Leaves the lobby for the map scene, on either the start button or a right swipe, after resetting
 * the level to 1.
 */
using UnityEngine;

public class LobbyController : MonoBehaviour
{
    void Start()
    {
        InputScreen.swipeInputDelegate += SwipeInputListener;
    }

    void OnDestroy()
    {
        // Unsubscribing is needed because the static event would otherwise keep calling this
        // destroyed object.
        InputScreen.swipeInputDelegate -= SwipeInputListener;
    }

    public void OnPressStart()
    {
        ChangeScene(Scenes.MAP);
    }

    void SwipeInputListener(string directionName)
	{
		if (directionName == CarDirections.RIGHT) 
        {
            ChangeScene(Scenes.MAP);
        }
    }

    void ChangeScene(string sceneName)
    {
        Constants.currentLevel = 1;
        Application.LoadLevel(sceneName);
    }
}
