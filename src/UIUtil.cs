/*
 * Static helpers that pass a highlight or unhighlight request, with its index, on to an
 * IHighlightable target.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UIUtil
{
    public static void HighlightTarget(IHighlightable target, int index)
    {
        target.Highlight(index);
    }
    public static void UnHighlightTarget(IHighlightable target, int index)
    {
        target.UnHighlight(index);
    }
}
