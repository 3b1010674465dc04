/*
 * Loads the profile panel prefab from the CrSettings path; a missing asset, or one that is not a
 * GameObject, gives null.
 */
using UnityEngine;

public static class PrefabsHolder
{
    public static GameObject GetAvatarPanelPrefab()
    {
        return Resources.Load(CrSettings.getProfilePanelPath()) as GameObject;
    }
}
