/*
 * Integer grid coordinate, serializable so it shows in the inspector, with component-wise
 * addition, subtraction and equality, e.g. (1,2) + (3,-1) = (4,1).
 */
using UnityEngine;

[System.Serializable]
public struct Point
{
    public int x;
    public int y;
    public Point(int px, int py)
    {
        x = px;
        y = py;
    }

    public static Point operator +(Point obj1, Point obj2)
    {
        return new Point(obj1.x + obj2.x, obj1.y + obj2.y);
    }

    public static Point operator -(Point obj1, Point obj2)
    {
        return new Point(obj1.x - obj2.x, obj1.y - obj2.y);
    }

    public static bool operator ==(Point obj1, Point obj2)
    {
        return (obj1.x == obj2.x && obj1.y == obj2.y);
    }

    public static bool operator !=(Point obj1, Point obj2)
    {
        return !(obj1.x == obj2.x && obj1.y == obj2.y);
    }

    public override bool Equals(object obj)
    {
        // Two Points are equal when both x and y match; any other object falls through to the base
        // comparison.
        if (obj is Point)
        {
            Point compareObj = (Point)obj;
            if (compareObj.x == x && compareObj.y == y)
            {
                return true;
            }
            return false;
        }
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        // Formats as "(x,y)" with no space, e.g. (4,1).
        string text = "(" + x + "," + y + ")";
        return text;
    }
}
