using UnityEngine;

public static class StandardPositions
{
    /// <summary>
    /// The main camera's centre, at depth z.
    /// </summary>
    public static Vector3 GetCenterVectorOnZ(float z)
    {
        Vector3 center=Camera.main.transform.position;
        return new Vector3(center.x, center.y, z);
    }
}
