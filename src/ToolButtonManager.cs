/*
 * Keeps one tool button highlighted: when another registers, the previous one reverts to its
 * normal sprite without calling back. ClearCurrent only forgets the record.
 */
using UnityEngine;

public class ToolButtonManager : MonoBehaviour
{
    public static ToolButtonManager Instance;

    ToolButtonVisual currentlyHighlighted;

    void Awake()
    {
        Instance = this;
    }

    public void OnHighlighted(ToolButtonVisual button)
    {
        if (currentlyHighlighted != null && currentlyHighlighted != button)
            currentlyHighlighted.SetUnhighlightedDirect();

        currentlyHighlighted = button;
    }

    public void ClearCurrent()
    {
        currentlyHighlighted = null;
    }
}
