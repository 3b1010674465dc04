using System.Collections.Generic;

/// <summary>
/// The running game's state, held by the game controller.
/// </summary>
public static class Game
{
    public static WindowState GetWindowState()
    {
        return Singleton<GameController>.GetSingleton(false).windowState;
    }

    public static PlayerStats GetPlayerStats()
    {
        return Singleton<GameController>.GetSingleton(false).playerStats;
    }
}

/// <summary>
/// The names of the windows that are open.
/// </summary>
public class WindowState
{
    private readonly List<string> windows=new List<string>();

    public void AddWindow(string name)
    {
        windows.Add(name);
    }

    public void RemoveWindow(string name)
    {
        windows.Remove(name);
    }

    public bool ExistWindow(string name)
    {
        return windows.Contains(name);
    }
}

public class PlayerStats
{
    public string Name { get; private set; }

    public void SetName(string name)
    {
        Name=name;
    }
}

namespace Ravenhill.PlayerAPI
{
    public class PlayerStatsParam
    {
    }
}
