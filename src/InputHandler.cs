using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls each registered action with the screen position of every touch.
/// </summary>
public class InputHandler : MonoBehaviour
{
    private readonly List<Action<Vector2>> actions=new List<Action<Vector2>>();

    public void RegisterAction(Action<Vector2> action)
    {
        actions.Add(action);
    }

    void Update()
    {
        if(!Input.GetMouseButtonDown(0))return;
        foreach(Action<Vector2> action in actions.ToArray())
            action(Input.mousePosition);
    }
}
