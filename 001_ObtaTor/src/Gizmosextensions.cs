/*
 * Holds one helper for drawing a line of a given width, whose body is empty.
 */
using UnityEngine;



public static class GizmosExtensions
{



    public static void DrawLine(Vector3 p1, Vector3 p2, float width)
    {
    }

}
