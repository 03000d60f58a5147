/*
 * Deserialised level description. JsonUtility fills rows and the markers but cannot fill a 2D
 * array, so SetTiles must run afterwards to parse each row's codes into tiles[column, row].
 */
using System;
using UnityEngine;

[Serializable]
public class MapData
{
    [Serializable]
    public class MapRow
    {
        public string[] tiles;
    }

    public MapRow[] rows;

    public string name;
    public Monument start;
    public Monument end;
    public Monument[] signs;
    public Road2[] roads;

    public Tile[,] tiles;

    public void SetTiles()
    {
        // Width comes from the first row. For example, 2 rows of 3 codes gives a 3x2 array, and
        // rows[1].tiles[0] lands at tiles[0,1].
        tiles = new Tile[rows[0].tiles.Length, rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < rows[i].tiles.Length; j++)
            {
                tiles[j, i] = new Tile(rows[i].tiles[j]);
            }
        }
    }

    public override string ToString()
    {
        string ts = "";
        // This iterates the first index on the outside, so each printed line lists one column, not
        // one row.
        for (int i = 0; i < tiles.GetLength(0); i++)
        {
            ts += "\n";
            for (int j = 0; j < tiles.GetLength(1); j++)
            {
                ts += tiles[i, j] + ", ";
            }
        }

        string ss = "";
        for (int i = 0; i < rows.Length; i++)
        {
            ss += "\n";
            foreach (string tile in rows[i].tiles)
            {
                ss += tile + ", ";
            }
        }
        return String.Format("Name: {0}, Start: {1}, End:{2}, Signs: {3}\nRoads: {4} Tiles: {5}, Rows {6}\n", name, start, end, signs, roads, ts, ss);
    }
}
