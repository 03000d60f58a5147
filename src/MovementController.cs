/*
 * Drives the car along the map's roads from the start monument to the end monument, picking a new
 * road at each point it reaches. Swipes and taps set a pending direction, rotated by the car's
 * heading, which is used at the next point. SetData must run first; after that, ChooseNextRoad and
 * MoveCar alternate until the end point raises movementCompleteDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovementController : MonoBehaviour
{
	public delegate void MovementCompleteDelegate();
	public static event MovementCompleteDelegate movementCompleteDelegate;

	public Transform signUIPrefab;

	private MapData mapData;
	private DisplayCar displayCar;

	private const string DEFAULT_INPUT = CarDirections.UP;

	private string currentInput = DEFAULT_INPUT;

	private Road2 currentRoad;
	private RoadPoint currentRoadPoint;

	/// <summary>
	/// Reverse of directionIndexes, filled by SetData, with up 0, right 1, down 2 and left 3.
	/// </summary>
	private Dictionary<int, string> indexesDirection = new Dictionary<int, string>();
	private Dictionary<string, int> directionIndexes = new Dictionary<string, int>
	{
		{DEFAULT_INPUT, 0},
		{CarDirections.RIGHT, 1},
		{CarDirections.DOWN, 2},
		{CarDirections.LEFT, 3}
	};

	/// <summary>
	/// Index of the car's current heading; DirectionForCurrentRotation adds it to turn input
	/// directions into map directions.
	/// </summary>
	private int currentDirectionIndex;

	public void SetData(MapData mapData)
	{
		currentDirectionIndex = directionIndexes[DEFAULT_INPUT];

		foreach (KeyValuePair<string, int> pair in directionIndexes)
		{
			// Add throws on a repeated key, so calling SetData twice on the same component throws
			// here.
			indexesDirection.Add(pair.Value, pair.Key);
		}

		this.mapData = mapData;

		InputScreen.swipeInputDelegate += SwipeInputListener;
		InputScreen.tapInputDelegate += SwipeInputListener;
		CarScript.signCollisionDelegate += SignCollisionListener;

		// The car starts on the start monument's point, and ChooseNextRoad picks the first road
		// while currentRoad is still null.
		currentRoadPoint = RoadPointFromMonument(mapData.start);

		displayCar = this.GetComponent<DisplayCar>();
		displayCar.CreateCar(currentRoadPoint);

		ChooseNextRoad();
	}

	private void OnDestroy()
	{
		InputScreen.swipeInputDelegate -= SwipeInputListener;
		InputScreen.tapInputDelegate -= SwipeInputListener;
		CarScript.signCollisionDelegate -= SignCollisionListener;
	}

	private void ChooseNextRoad()
	{

		DebugLog("CHOOSE NEXT ROAD");

		List<Road2> validRoads = new List<Road2>();

		foreach (Road2 road in mapData.roads)
		{
			// The road just driven is skipped, so the car turns back onto it only at a dead end.
			if (currentRoad != null && road == currentRoad)
				continue;

			if(road.point1.IsEqual(currentRoadPoint) || road.point2.IsEqual(currentRoadPoint))
			{
				validRoads.Add(road);
			}
		}
		if (validRoads.Count == 0 && currentRoad != null)
			validRoads.Add(currentRoad);

		// Maps each map direction to the road leaving that way; Add throws if two valid roads lead
		// the same way.
		Dictionary<string, Road2> validRoadForInput = new Dictionary<string, Road2>();

		foreach (Road2 road in validRoads)
		{

			DebugLog("VALID ROAD: " + road);

			// The far end's offset decides the direction, x before y; a road with both ends on the
			// current point adds nothing.
			if (road.point1.IsEqual(currentRoadPoint))
			{
				if (road.point2.x - currentRoadPoint.x > 0)
					validRoadForInput.Add(CarDirections.RIGHT, road);
				else if (road.point2.x - currentRoadPoint.x < 0)
					validRoadForInput.Add(CarDirections.LEFT, road);
				else if (road.point2.y - currentRoadPoint.y > 0)
					validRoadForInput.Add(DEFAULT_INPUT, road);
				else if (road.point2.y - currentRoadPoint.y < 0)
					validRoadForInput.Add(CarDirections.DOWN, road);
			}

			if (road.point2.IsEqual(currentRoadPoint))
			{
				if (road.point1.x - currentRoadPoint.x > 0)
					validRoadForInput.Add(CarDirections.RIGHT, road);
				else if (road.point1.x - currentRoadPoint.x < 0)
					validRoadForInput.Add(CarDirections.LEFT, road);
				else if (road.point1.y - currentRoadPoint.y > 0)
					validRoadForInput.Add(DEFAULT_INPUT, road);
				else if (road.point1.y - currentRoadPoint.y < 0)
					validRoadForInput.Add(CarDirections.DOWN, road);
			}
		}

		RoadPoint endPoint = RoadPointFromMonument(mapData.end);

		// The goal check runs after the candidate roads are collected but before a road is chosen.
		// At the end point, a dead end, the car would otherwise turn back.
		if (endPoint.IsEqual(currentRoadPoint) || endPoint.IsEqual(currentRoadPoint))
		{
			movementCompleteDelegate();
			// Shows the end sign by the collision path, which displays it only when currentRoad is
			// the end monument's road.
			SignCollisionListener(mapData.end);
			return;
		}


		// The fallback is straight ahead relative to the current heading. If that road is missing
		// too, the loop leaves input on the last key in enumeration order. If no road meets the
		// start, the lookup below throws.
		string input = DirectionForCurrentRotation(DEFAULT_INPUT);
		if (validRoadForInput.ContainsKey(currentInput))
			input = currentInput;
		else if (!validRoadForInput.ContainsKey(input))
		{
			foreach (KeyValuePair<string, Road2> pair in validRoadForInput)
			{
				input = pair.Key;
			}
		}

		RoadPoint origin = currentRoadPoint;

		currentRoad = validRoadForInput[input];
		RoadPoint destination = currentRoad.point1.IsEqual(currentRoadPoint) ?
			currentRoad.point2 : currentRoad.point1;

		DebugLog("New Road: " + currentRoad + ", currentRoadPoint: " + currentRoadPoint + ", input: " + input);
		StartCoroutine(MoveCar(origin, destination, Constants.TRAVERSE_TILE_DURATION));

		// The heading index is updated first, so the reset pending input is straight ahead of the
		// new heading until a swipe changes it.
		displayCar.SetDirection(input);
		currentDirectionIndex = directionIndexes[input];
        displayCar.SetInputFeedback(DEFAULT_INPUT);
		currentInput = DirectionForCurrentRotation(DEFAULT_INPUT);
    }

	private RoadPoint RoadPointFromMonument(Monument monument)
	{
		int yLength = mapData.tiles.GetLength(1);

		// Columns map straight to x, and rows are flipped for y. Example: 5 rows, tileIndex (2,0),
		// positionOnTile (1,1) gives x = 2+1-1 = 2 and y = 5-0-1+1-1 = 4.
		float x = monument.tileIndex[0] + monument.positionOnTile.x - 1;
        float y = yLength - monument.tileIndex[1] - 1 + monument.positionOnTile.y - 1;
		return new RoadPoint(x, y);
	}

	public IEnumerator MoveCar(RoadPoint start, RoadPoint end, float lerpTime = .5f)
	{
		float startTime = Time.time;

		float elapsedTime = 0;
		while (true)
		{
			// Fraction of the road covered. Mathf.Lerp clamps it to 1, so the last frame puts the
			// car exactly on end before the loop breaks.
			elapsedTime = (Time.time - startTime) / lerpTime;

			float x = Mathf.Lerp(start.x, end.x, elapsedTime);
			float y = Mathf.Lerp(start.y, end.y, elapsedTime);

			displayCar.SetPosition(new RoadPoint(x, y));

			if (elapsedTime >= 1) break;
			yield return new WaitForEndOfFrame();
		}

		currentRoadPoint = end;

		ChooseNextRoad();
   }

    private string DirectionForCurrentRotation(string directionName)
    {
		int index = directionIndexes[directionName];
		// Example: heading right (1) and a swipe left (3) give (1+3)%4 = 0, so the car goes up on
		// the map.
		int rotatedIndex = (currentDirectionIndex + index) % 4;

		return indexesDirection[rotatedIndex];
    }

    private void SwipeInputListener(string directionName)
    {
        displayCar.SetInputFeedback(directionName);
        // Input only changes the pending direction; the turn happens when the car next reaches a
        // point.
        currentInput = DirectionForCurrentRotation(directionName);
    }

    private void SignCollisionListener(Monument sign)
    {
        // Signs on other roads are ignored, and the start sign never opens a panel.
        if (currentRoad.IsEqual(sign.road))
        {
			if (sign.image == "start")
                return;

            Transform canvasUI = GameObject.Find("CanvasUI/Glass").transform;
            Transform signUI = Instantiate(
                signUIPrefab, canvasUI.position, Quaternion.identity, canvasUI);

            signUI.GetComponent<DisplaySign>().Initiate(sign);
            signUI.name = "Sign " + sign.image;
        }
    }

    private void DebugLog(string str)
	{
	}
}
