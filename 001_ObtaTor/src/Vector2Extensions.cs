/*
 * Vector2 and Vector2Int helpers for Manhattan distance, cross product, squared distance, rotation
 * and replacing one axis. Each returns its type's default value, which is zero, whatever the
 * inputs.
 */
using UnityEngine;

public static class Vector2Extensions 
{
    public static int ManhattanDistance(this Vector2Int a, Vector2Int b)
    {
        return default(int);
    }

    public static Vector2 SetX(this Vector2 v, float x){ return default(Vector2); }
    public static Vector2 SetY(this Vector2 v, float y){ return default(Vector2); }
	public static float Cross(this Vector2 v, Vector2 other){ return default(float); }

	public static float SqrDistance(this Vector2 v, Vector2 other){ return default(float); }

	public static float Rotation(this Vector2 v){ return default(float); }

}
