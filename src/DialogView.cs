using UnityEngine;

/// <summary>
/// A dialog built in code in front of the panels, its texts and buttons children of its object.
/// </summary>
public class DialogView : MonoBehaviour
{
    protected static T Open<T>() where T : DialogView
    {
        GameObject obj=new GameObject(typeof(T).Name);
        obj.transform.position=new Vector3(0, 0, -40);
        return obj.AddComponent<T>();
    }

    protected GameObject AddChild(string name, Transform parent=null)
    {
        GameObject child=new GameObject(name);
        child.transform.parent=parent==null?transform:parent;
        return child;
    }

    protected void AddText(string name, string text)
    {
        AddChild(name).AddComponent<SpriteText>().Text=text;
    }

    protected void AddButton(string name, string text, ValueChangedDelegate onPress)
    {
        UIButton button=AddChild(name).AddComponent<UIButton>();
        button.Text=text;
        button.SetValueChangedDelegate(onPress);
    }

    protected void Close()
    {
        Destroy(gameObject);
    }
}
