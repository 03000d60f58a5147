/*
 * Grid coordinate pair for roads and car placement. IsEqual compares exact float values rather
 * than object references.
 */
using System;

[Serializable]
public class RoadPoint
{
    public float x;
    public float y;

    public RoadPoint(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return string.Format("[{0},{1}]\n", x, y);
    }

    public bool IsEqual(RoadPoint obj)
    {
        return this.x == obj.x && this.y == obj.y;
    }
}
