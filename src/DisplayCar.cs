/*
 * Builds and drives the car's on-screen presentation. CreateCar must run first: it instantiates
 * the prefab under the Canvas and caches the rect, camera and turn-signal children that the other
 * methods depend on. SetInputFeedback lights at most one signal for a pending input. SetDirection
 * stores the heading vector and starts a rotation coroutine. SetPosition puts the car at the
 * centre of a grid cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayCar : MonoBehaviour 
{
    public Transform carPrefab;
    GameObject turnSignalRight, turnSignalLeft;

    RectTransform carRect;
    Text text;
    Camera camera;

    Vector2 direction;
    Dictionary<string, Vector2> directions;
    Dictionary<string, int> rotations;

    public DisplayCar()
    {
        direction = Vector2.zero;
        // Keys are the CarDirections names. SetDirection throws KeyNotFoundException for any other
        // string.
        directions = new Dictionary<string, Vector2> 
        {
            {CarDirections.RIGHT , Vector2.right},
            {CarDirections.LEFT , Vector2.left},
            {CarDirections.UP , Vector2.up},
            {CarDirections.DOWN , Vector2.down},
        };
        // Z angles in degrees. UP is the unrotated pose, and RIGHT at 270 is a quarter turn
        // clockwise.
        rotations = new Dictionary<string, int> 
        {
            {CarDirections.RIGHT , 270},
            {CarDirections.LEFT , 90},
            {CarDirections.UP , 0},
            {CarDirections.DOWN , 180},
        };
    }

    // Method With Parameter
    public void CreateCar(RoadPoint roadPoint)
    {
        var canvas = GameObject.Find("Canvas").transform;
        var car = Instantiate(carPrefab, Vector3.zero, Quaternion.identity);

        car.name = "Car " + roadPoint.x + "x" + roadPoint.y; 
        car.SetParent(canvas);

        carRect = car.GetComponent<RectTransform>();
        camera = car.GetComponentInChildren<Camera>();
        
        turnSignalRight = car.Find("TurnSignalRight").gameObject;
        turnSignalLeft = car.Find("TurnSignalLeft").gameObject;

        SetPosition(roadPoint);
    }

    public void SetInputFeedback(string directionName)
    {
        /*****************debug status*******************/
        if (text != null) 
        {
            text.text = directionName;
        }
        /***********************************************/

        turnSignalRight.SetActive(false);
        turnSignalLeft.SetActive(false);

        if (directionName == CarDirections.RIGHT)
        {
            turnSignalRight.SetActive(true);
        }
        else if (directionName == CarDirections.LEFT)
        {
            turnSignalLeft.SetActive(true);
        }
    }

    // Normal Method
    public void SetDirection(string directionName)
    {
        direction = directions[directionName];
        // The rotation starts from the current local rotation, so a turn that begins mid-animation
        // continues from the angle already reached.
        StartCoroutine(AnimateRotation(carRect, carRect.transform.localRotation, Quaternion.Euler(0, 0, rotations[directionName]), Constants.TURN_DURATION));
    }

    public void SetPosition(RoadPoint roadPoint)
    {
        var size = Constants.TILE_SIZE;

        // This adds half a tile to land on the cell centre. For example, a point at (2,1) with
        // size 375 gives (937.5, 562.5).
        carRect.anchoredPosition = new Vector2(size * (roadPoint.x + 0.5f), size * (roadPoint.y + 0.5f));
    }

    // Inumerator
    public IEnumerator AnimateRotation(Component obj, Quaternion start, Quaternion end, float lerpTime = 0.5f)
    {
        float time;
        float startTime = Time.time;

        while (true)
        {
            // Elapsed time is normalised to the 0..1 range. With lerpTime 0.5, 0.25 s elapsed
            // gives 0.5, which is halfway. Quaternion.Lerp clamps values past 1, so the last frame
            // lands exactly on end.
            time = (Time.time - startTime) / lerpTime;
            obj.transform.localRotation = Quaternion.Lerp(start, end, time);

            if (time >= 1) break;
            yield return new WaitForEndOfFrame();
        }
    }
}
