using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// Picks a random XZ point around the transform position and keeps its Y. The offsets use half
    /// the unscaled local size.
    /// </summary>
    public static Vector3 GetRandomPointInCollider(this BoxCollider area)
    {
        var extents = area.size / 2;

        var offsetXPos = Random.Range(0, extents.x);
        // Min is above max here. The float result still lies between them, so this offset is never
        // positive.
        var offsetXNeg = Random.Range(0, -extents.x);
        var offsetZPos = Random.Range(0, extents.z);
        var offsetZNeg = Random.Range(0, -extents.z);

        var pos = area.transform.position;

        // Check area to prevent spawning something out outside of area
        if (pos.x + offsetXPos < area.bounds.max.x - 1)
        {
            pos.x += offsetXPos;
        }
        else
        {
            // Used when the positive offset would end within 1 unit of the max edge. For example,
            // max.x 10, pos.x 8 and offset 1.5 give 9.5, which is not below 9.
            pos.x += offsetXNeg;
        }

        if (pos.z + offsetZPos < area.bounds.max.z - 1)
        {
            pos.z += offsetZPos;
        }
        else
        {
            pos.z += offsetZNeg;
        }

        return pos;
    }

    /// <summary>
    /// Product of the components, e.g. (3,4,5) gives 60. Any zero axis gives 0.
    /// </summary>
    public static int Area(this Vector3Int vector)
    {
        return vector.x * vector.y * vector.z;
    }

    /// <summary>
    /// Returns a vector with all non-negative components
    /// </summary>
    public static Vector3 Abs(this Vector3 v)
    {
        return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
    }

    /// <summary>
    /// Divides the dividend coordinate-wise by the divisor, generating
    /// the same behavior as NaN and Infinity that happens when dividing
    /// by a float.
    /// </summary>
    public static Vector3 Divide(this Vector3 dividend, Vector3 divisor)
    {
        return new Vector3(
            dividend.x / divisor.x,
            dividend.y / divisor.y,
            dividend.z / divisor.z);
    }

    public static Vector3 SetX(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 SetY(this Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 SetZ(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    /// <summary>
    /// Turns the point about the z axis through pivot by degrees (counter-clockwise).
    /// </summary>
    public static Vector3 RotateAround(this Vector3 point, Vector3 pivot, float degrees)
    {
        return Quaternion.Euler(0f, 0f, degrees) * (point - pivot) + pivot;
    }
}
