using System.IO;
using UnityEngine;

/// <summary>
/// Loads map JSON from StreamingAssets asynchronously; poll GetIsReady before GetMapData.
/// </summary>
public class MapLoader : MonoBehaviour 
{
    bool isReady;

    MapData mapData;

	/// Called check if map is loaded
	public void LoadMapData(int index = 0)
	{
        // Index 2 gives map_level_002.json; the default 0 loads map_level_000.json.
        var fileName = string.Format("map_level_{0,3:D3}.json", index);
		var filePath = Path.Combine(Application.streamingAssetsPath, fileName);
        Debug.Log("Loading Map - filePath " + filePath);
		// WWW reads StreamingAssets on platforms where it sits inside a compressed package.
		var request = new WWW(filePath);
		StartCoroutine(WaitForRequest(request));
	}

	/// Method that wait for reques end
	private System.Collections.IEnumerator WaitForRequest(WWW request)
	{
		yield return request;
		// check for errors
		if (request.error == null)
		{
			this.mapData = JsonUtility.FromJson<MapData>(request.text);
            this.mapData.SetTiles();
			Debug.Log("Data loaded, list contains: " + mapData + " entries");
		}
		else
		{
			Debug.LogError("Cannot load map file!");
		}
		request.Dispose();
        // Set even on error, so ready does not mean loaded; GetMapData then returns null.
        isReady = true;
	}

    /// Public method to get the loaded map data
    public MapData GetMapData()
    {
        if (mapData != null)
        {
            return mapData;
        }
        // No entry created
        Debug.LogError("No map loaded!");
        return null;
    }

    /// Public method to check if is still loading
    public bool GetIsReady()
    {
        return isReady;
    }
}
