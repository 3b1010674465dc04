using UnityEngine;

/// <summary>
/// The darkening behind an open panel.
/// </summary>
public class DarkTextureManager
{
    private GameObject dark;

    public void Create(Vector3 position)
    {
        dark=new GameObject("DarkTexture");
        dark.AddComponent<Renderer>();
        dark.transform.position=position;
    }

    public void Destroy()
    {
        if(dark)Object.Destroy(dark);
    }
}
