/*
 * Runs one level of the map scene: it has the MapLoader on the same object load
 * Constants.currentLevel, polls once a frame until the data is ready, then hands it to DisplayMap
 * and MovementController. When movement completes, it advances the level and loads the next scene
 * after two seconds.
 */
using UnityEngine;
using System.Collections;

public class MapController : MonoBehaviour
{
	public delegate void MapCompleteDelegate(int score);
	public static event MapCompleteDelegate mapCompleteDelegate;

	private MapLoader mapLoader;
	private MapData mapData;

	private IEnumerator Start()
	{
		mapLoader = this.GetComponent<MapLoader>();
		mapLoader.LoadMapData(Constants.currentLevel);

		while (!mapLoader.GetIsReady())
			yield return null;

		StartMap();
	}

	private void StartMap()
	{
		mapData = mapLoader.GetMapData();
		Debug.Log(mapData);

		this.GetComponent<DisplayMap>().SetData(mapData);
		this.GetComponent<MovementController>().SetData(mapData);
		MovementController.movementCompleteDelegate += MovementCompleteListener;
	}

	private void OnDestroy()
	{
		// The event is static and outlives this component, so removing the handler stops a later
		// level's completion from reaching it.
		MovementController.movementCompleteDelegate -= MovementCompleteListener;
	}

	private void MovementCompleteListener()
	{
		Constants.currentLevel++;
		StartCoroutine(LoadNextLevel());
	}

	public IEnumerator LoadNextLevel()
	{
		yield return new WaitForSeconds(2);

		string levelName = Scenes.MAP;
		// Levels run while currentLevel is maxLevel or less; after the increment, any higher value
		// returns to the lobby.
		if (Constants.currentLevel > Constants.maxLevel)
			levelName = "Lobby";

		Application.LoadLevel(levelName);
	}
}
