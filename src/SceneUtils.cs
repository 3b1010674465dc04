using UnityEngine;

public static class SceneUtils
{
    /// <summary>
    /// The name of what a ray from the main camera through the screen point hits, else null.
    /// </summary>
    public static string MainCameraRaycastName(Vector2 position)
    {
        RaycastHit hit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit))return hit.transform.name;
        return null;
    }
}
