/*
 * Pairs a name-change callback with a starting name for InputNameDialog.
 */
using System;

public class InputData
{
    public Action<string> SetNewName;
    public string Name;

    public InputData(Action<string> setNewName, string name)
    {
        SetNewName=setNewName;
        Name=name;
    }
}
