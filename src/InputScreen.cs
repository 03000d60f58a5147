/*
 * Turns pointer gestures and WASD keys into direction events. A press records its start point, and
 * the release compares it with the end point. Movement past SWIPE_THRESHOLD on the dominant axis
 * raises swipeInputDelegate with a direction. Otherwise the press counts as a tap on the left or
 * right half of the screen and raises tapInputDelegate. Both events are static and invoked without
 * a null check, so a listener must be subscribed before that kind of input arrives.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputScreen : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void OnSwipeInputDelegate(string directionName);
    public static event OnSwipeInputDelegate swipeInputDelegate;

    public delegate void OnTapInputDelegate(string sideName);
    public static event OnTapInputDelegate tapInputDelegate;

    Vector2 fingerDown;
    Vector2 fingerUp;
    public float SWIPE_THRESHOLD = 20;

    public void OnPointerUp(PointerEventData pointerEventData)
    {
        fingerUp = pointerEventData.position;
        checkSwipe();
    }
    public void OnPointerDown(PointerEventData pointerEventData)
    {
        fingerDown = pointerEventData.position;
        // Both points are reset on press, so deltas never carry over from an earlier gesture.
        fingerUp = pointerEventData.position;
    }
    void checkSwipe()
    {
        // check if device is tap or swipe
        if (verticalDelta() > SWIPE_THRESHOLD && verticalDelta() > horizontalDelta())
        {
            // vertical swipe
            if (fingerUp.y - fingerDown.y > 0)//up swipe
            {
                OnSwipe(CarDirections.UP);
            }
            else if (fingerUp.y - fingerDown.y < 0)//Down swipe
            {
                OnSwipe(CarDirections.DOWN);
            }
            fingerDown = fingerUp;
        }
        //horizontal swipe
        else if (horizontalDelta() > SWIPE_THRESHOLD && horizontalDelta() > verticalDelta())
        {
            if (fingerUp.x - fingerDown.x > 0)
            {
                OnSwipe(CarDirections.RIGHT);
            }
            else if (fingerUp.x - fingerDown.x < 0)
            {
                OnSwipe(CarDirections.LEFT);
            }
            fingerDown = fingerUp;
        }
        // it's a tap as the drag distance is below the swipe threshold
        else if (fingerDown.x > Screen.width / 2)
        {
            // screen click on the right
            tapInput(CarDirections.RIGHT);
        }
        else if(fingerDown.x < Screen.width / 2)
        {
            tapInput(CarDirections.LEFT);
        }
        else
        {
            throw new Exception("Unidentified Input!");
        }
    }

    float verticalDelta()
    {
        return Mathf.Abs(fingerUp.y - fingerDown.y);
    }
    float horizontalDelta()
    {
        return Mathf.Abs(fingerUp.x - fingerDown.x);
    }

    void tapInput(string sideName)
    {
        Debug.Log("Tap " + sideName);
        tapInputDelegate(sideName);
    }

    void OnSwipe(string directionName)
    {
        Debug.Log("Swipe " + directionName);
        swipeInputDelegate(directionName);
    }

    void Update()
    {
        // Keys only ever raise swipes, never taps. Each key pressed in the same frame fires its
        // own event.
        if (Input.GetKeyDown(KeyCode.W))
        {
            OnSwipe(CarDirections.UP);
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            OnSwipe(CarDirections.LEFT);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            OnSwipe(CarDirections.DOWN);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            OnSwipe(CarDirections.RIGHT);
        }
    }
}
