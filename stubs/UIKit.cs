// Stand-in for the sprite UI kit: not the kit, only the members that the game's scripts call, doing
// the plain case, plus UIButton.Press, with which the host's part presses a button.
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject { }

public delegate void ValueChangedDelegate(IUIObject obj);

public delegate void TransitionCompleteDelegate(UIPanel panel, string transition);

public class UIButton : MonoBehaviour, IUIObject
{
    [SerializeField] private string text = "";
    [SerializeField] private Color color = Color.white;
    private ValueChangedDelegate changed;

    public string Text { get { return text; } set { text = value; } }
    public Color Color { get { return color; } }

    public void SetValueChangedDelegate(ValueChangedDelegate del) { changed = del; }
    public void SetColor(Color c) { color = c; }

    public void Press()
    {
        if (changed != null) changed(this);
    }
}

public class SpriteText : MonoBehaviour
{
    [SerializeField] private string text = "";
    public string Text { get { return text; } set { text = value; } }
}

public class SpriteBase : MonoBehaviour
{
    [SerializeField] private Texture texture;
    public Texture Texture { get { return texture; } }
    public void SetTex(Texture tex) { texture = tex; }
}

public class UIPanel : MonoBehaviour
{
    private List<TransitionCompleteDelegate> temporary = new List<TransitionCompleteDelegate>();

    public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { temporary.Add(del); }

    /// <summary>
    /// Runs the delegates added since the last transition at once and then drops them, with no
    /// animation or delay. In the kit, they run only when the transition ends.
    /// </summary>
    public void StartTransition(string transition)
    {
        List<TransitionCompleteDelegate> ending = temporary;
        temporary = new List<TransitionCompleteDelegate>();
        foreach (TransitionCompleteDelegate del in ending) del(this, transition);
    }
}

/// <summary>A one-line text field; its caret child stands after the last character.</summary>
public class UITextField : MonoBehaviour
{
    public const float CharWidth = 10;
    [SerializeField] private string text = "";
    private Transform caret;

    void Awake()
    {
        GameObject obj = new GameObject(name + " - caret");
        obj.AddComponent<Renderer>();
        caret = obj.transform;
        caret.parent = transform;
    }

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            caret.localPosition = new Vector3(text.Length * CharWidth, 0, 0);
        }
    }
}
