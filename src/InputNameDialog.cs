/*
 * Builds a name dialog in code: a title, a text field filled with data.Name, a cursor child, OK,
 * and Cancel unless a name is required. OK passes the field text to data.SetNewName when that is
 * set, closes the dialog, then calls complete with a CompleteData holding the same text.
 */
using System;
using UnityEngine;

public class CompleteData
{
    public string name;

    public CompleteData(string name)
    {
        this.name=name;
    }
}

/// <summary>
/// Asks for a name: OK hands it on, Cancel closes without one and is left out when a name is required.
/// </summary>
public class InputNameDialog : DialogView
{
    private InputData data;
    private Action<object> complete;
    private UITextField field;

    public static void Create(InputData data, Action<object> complete, bool nameRequired)
    {
        InputNameDialog dialog=Open<InputNameDialog>();
        dialog.data=data;
        dialog.complete=complete;
        dialog.AddText("Title", Localization.GetText("Loc_NameDialog_Title"));
        GameObject fieldObject=dialog.AddChild("TextField");
        dialog.field=fieldObject.AddComponent<UITextField>();
        dialog.field.Text=data.Name;
        dialog.AddChild("Cursor", fieldObject.transform).AddComponent<FieldCursor>();
        dialog.AddButton("OkButton", Localization.GetText("Loc_NameDialog_okButton"), dialog.onOk);
        if(!nameRequired)dialog.AddButton("CancelButton", Localization.GetText("Loc_NameDialog_cancelButton"), btn=>dialog.Close());
    }

    private void onOk(IUIObject btn)
    {
        if(data.SetNewName!=null)data.SetNewName(field.Text);
        Close();
        // complete runs after Close, so by the time it is called the dialog is already destroyed.
        complete(new CompleteData(field.Text));
    }
}
