// A stand-in for the NGUI widgets (the UI toolkit under the game's XUi) that the mod touches, written for
// this mod; not NGUI itself. Nothing is drawn.
using UnityEngine;

public class UILabel : Component
{
    public string text = "";
}

public class UIGrid : Component
{
    /// <summary>
    /// NGUI's own default is 200, not 30.
    /// </summary>
    public float cellHeight = 30f;

    // Sorts the grid's children by name and lays the active ones out one under another.
    public void Reposition()
    {
        transform.children.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
        int row = 0;
        foreach (Transform child in transform.children.FindAll(c => c.gameObject.activeSelf))
        {
            child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}
