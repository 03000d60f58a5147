/*
 * A segment between two tile-relative points, built from float arrays. Each array needs at least
 * two entries or the constructor throws.
 */
using System;

[Serializable]
public class Road
{
    public PositionOnTile point1, point2;

    public Road(float[] point1, float[] point2)
    {
        this.point1 = new PositionOnTile(point1[0], point1[1]);
        this.point2 = new PositionOnTile(point2[0], point2[1]);
    }

    public override string ToString()
    {
        return String.Format("Point1: {0}, Point2: {1}\n", point1, point2);
    }
}
