/*
 * Fractional x, y offset within a tile. DisplayMap adds it to the tile index before scaling by the
 * tile size.
 */
using System;

[Serializable]
public class PositionOnTile
{
    public float x;
    public float y;

    public PositionOnTile(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return string.Format("[{0},{1}]\n", x, y);
    }
}
