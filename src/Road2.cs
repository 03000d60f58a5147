/*
 * Undirected road segment between two grid points, compared by value through IsEqual.
 */
using System;

[Serializable]
public class Road2 
{
    public RoadPoint point1, point2; 

    public Road2(RoadPoint point1, RoadPoint point2)
    {
        this.point1 = point1;
        this.point2 = point2;
    }

    public override string ToString()
    {
        return String.Format("Point1: {0}, Point2: {1}\n", point1, point2);
    }

    public bool IsEqual(Road2 obj)
    {
        // The order of the points is ignored, so a road A to B equals a road B to A.
        return (point1.IsEqual(obj.point1) && point2.IsEqual(obj.point2)) || (point1.IsEqual(obj.point2) && point2.IsEqual(obj.point1));
    }
}
