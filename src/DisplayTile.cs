/*
 * Skins one map tile from its parsed Tile: the road sprite by format, the background by style and
 * model, and a rotation about z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisplayTile : MonoBehaviour
{
    Image road;
    public Transform roadPrefab;

    public void SetInfo(Tile tile)
    {
        road = transform.Find("Road").GetComponent<Image>();
        // {0,2:D2} zero-pads to two digits, so format 3 loads Tiles/Road/road_tile_03.
        road.sprite = Resources.Load<Sprite>(string.Format("Tiles/Road/road_tile_{0,2:D2}", tile.format));
        transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("Tiles/{0}_tile_{1,2:D2}", tile.style, tile.styleModel));
        transform.localRotation = Quaternion.Euler(0, 0, tile.rotation);
    }
}
