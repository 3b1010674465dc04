using System;
using UnityEngine;

/// <summary>
/// Shows a title, a message and an icon; the positive button runs PositiveAction, and both close it.
/// </summary>
public class InfoIconDialogYesNo : DialogView
{
    public class Data
    {
        public string Title;
        public string Message;
        public string PositiveButtonTitle;
        public string NegativeButtonTitle;
        public Action PositiveAction;
        public Texture Icon;
    }

    public static void Create(Data data)
    {
        InfoIconDialogYesNo dialog=Open<InfoIconDialogYesNo>();
        dialog.AddText("Title", data.Title);
        dialog.AddText("Message", data.Message);
        dialog.AddChild("Icon").AddComponent<SpriteBase>().SetTex(data.Icon);
        dialog.AddButton("PositiveButton", data.PositiveButtonTitle, btn=>{
            dialog.Close();
            if(data.PositiveAction!=null)data.PositiveAction();
        });
        dialog.AddButton("NegativeButton", data.NegativeButtonTitle, btn=>dialog.Close());
    }
}
