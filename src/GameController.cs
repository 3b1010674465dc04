using UnityEngine;

/// <summary>
/// The start of the game: loads the save system and hands the current profile to the game.
/// </summary>
public class GameController : Singleton<GameController>
{
    internal readonly WindowState windowState=new WindowState();
    internal readonly PlayerStats playerStats=new PlayerStats();

    public bool GameInitialized { get; private set; }

    void Awake()
    {
        SaveManager.Init();
        Reload();
        GameInitialized=true;
    }

    public void Reload()
    {
        playerStats.SetName(SaveManager.CurrentProfile.Name);
    }
}
