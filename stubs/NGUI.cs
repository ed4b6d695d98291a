// Stand-in for the NGUI widgets that src/ uses: a label's text, a button that sends its messages
// to a target object, and a grid that lays out its children. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

/// <summary>
/// The target and the method names for click, press and release, as NGUI's inspector sets them;
/// nothing reaches the target while the button is disabled.
/// </summary>
public class UIButton : MonoBehaviour
{
    public GameObject target;
    public string onClick;
    public string onPress;
    public string onRelease;

    public void Click()
    {
        Notify(onClick);
    }

    public void Press(bool isPressed)
    {
        Notify(isPressed ? onPress : onRelease);
    }

    void Notify(string methodName)
    {
        if (enabled && target && methodName != null)
        {
            target.SendMessage(methodName);
        }
    }
}

/// <summary>
/// On Update lays its active children out in rows, then disables itself until enabled again.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public float cellHeight = 200;
    public int maxPerLine = 5;

    void Update()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(cellWidth * (i % maxPerLine), -cellHeight * (i / maxPerLine), 0);
            i++;
        }
        enabled = false;
    }
}
