/*
 * A map marker: a tile column and row, a fractional spot on that tile, an image name and an
 * associated road.
 */
using System;

[Serializable]
public class Monument
{
    public int[] tileIndex = new int[2];
    public PositionOnTile positionOnTile;
    public string image;
    public Road2 road;

    public override string ToString()
    {
        return String.Format("{0} tile:{1}x{2}-{3}", image, tileIndex[0], tileIndex[1], positionOnTile);
    }
}
