/*
 * Renders a loaded map under Canvas/Map. SetData is the entry point: it keeps the MapData for the
 * helper methods, lays one tile prefab per grid cell, then places the end marker and one marker
 * per sign. Grid row indexes grow downward in the data but upward on screen, so every placement
 * flips them with yLength - row - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayMap : MonoBehaviour
{
    public Transform tilePrefab;
    public Transform monumentPrefab;

    MapData mapData;
    Transform canvasMap;

    public void SetData(MapData mapData)
    {
        this.mapData = mapData;

        canvasMap = GameObject.Find("Canvas/Map").transform;

        var size = Constants.TILE_SIZE;
        var tilesList = mapData.tiles;
        // Tiles are indexed [column, row], as MapData.SetTiles builds them, so dimension 1 is the
        // row count.
        var yLength = tilesList.GetLength(1);

        for (int i = 0; i < tilesList.GetLength(0); i++)
        {   
            for (int j = 0; j < yLength; j++)
            {
                var tile = Instantiate(tilePrefab, Vector3.zero, Quaternion.identity);
                tile.name = "Tile " + i + "x" + j + ": " + tilesList[i, j].code;
                tile.SetParent(canvasMap);
                tile.GetComponent<DisplayTile>().SetInfo(tilesList[i, j]);

                // With 3 rows, row 0 goes to y 750 (the top) and column 2 goes to x 750.
                tile.localPosition = new Vector2(size * i, size * (yLength - j - 1));
                tile.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        // The end and sign markers are parented after all tiles, so they come later among
        // Canvas/Map's children and draw above the tiles.
        CreateEnd(mapData.end);

        foreach (Monument sign in mapData.signs)
        {
            // Alpha 0 makes each sign marker's image fully transparent.
            CreateMonument(sign, new Color32(0, 255, 0, 0));
        }
    }

    void CreateEnd(Monument monument)
    {
        var size = Constants.TILE_SIZE;
        var yLength = mapData.tiles.GetLength(1);

        var go = Instantiate(monumentPrefab, Vector3.zero, Quaternion.identity);
        go.GetComponent<Image>().sprite = Resources.Load<Sprite>(monument.image);
        go.SetParent(canvasMap);
        go.name = monument.image + " " + monument.tileIndex[0] + "x" + monument.tileIndex[1] + ": " + monument.positionOnTile;
        // The fractional tile offset is added before scaling. For example, tileIndex [1,0] with
        // offset (0.5,0.5) and 3 rows gives (375, 750), the same localPosition as that tile.
        go.localPosition = new Vector2(
                size * (monument.tileIndex[0] + monument.positionOnTile.x - 0.5f),
                size * (yLength - monument.tileIndex[1] - 1 + monument.positionOnTile.y - 0.5f));
        go.localScale = new Vector3(1f, 1f, 1f);
    }

    void CreateMonument(Monument monument, Color32 color)
    {
        var size = Constants.TILE_SIZE;
        var yLength = mapData.tiles.GetLength(1);

        var sign = Instantiate(monumentPrefab, Vector3.zero, Quaternion.identity);
        // Unlike the end marker, a sign gets no sprite here. Instead it hands its Monument to
        // SignScript, which CarScript reads on collision.
        sign.GetComponent<SignScript>().SetData(monument);
        sign.SetParent(canvasMap);
        sign.name = monument.image + " " + monument.tileIndex[0] + "x" + monument.tileIndex[1] + ": " + monument.positionOnTile;
        sign.localPosition = new Vector2(
            size * (monument.tileIndex[0] + monument.positionOnTile.x - 0.5f),
            size * (yLength - monument.tileIndex[1] - 1 + monument.positionOnTile.y - 0.5f));
        sign.localScale = new Vector3(1f, 1f, 1f);
        sign.GetComponent<Image>().color = color;
    }
}
