/*
 * Lights the single indicator Image that matches the scroll rect's horizontal position by setting
 * its alpha to 1, and sets every other image's alpha to 0; UpdateIndicators has to be called from
 * outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarIndicator : MonoBehaviour
{
    [SerializeField]
    ScrollRect _scrollRect;

    [SerializeField]
     Image[] _indicatorStepHolders;

    float ScrollValue
    {
        get { return _scrollRect.horizontalNormalizedPosition; }
    }


    int CurrentIndicator
    {
        get
        {
            // This reduces to position times image count, truncated; for example, 4 images at 0.6
            // give index 2.
            var index = (int)(10f * ScrollValue / (10f / _indicatorStepHolders.Length));
            // At 1.0 the result equals the image count, one past the last image, so it is moved
            // back onto the last one.
            if(ScrollValue >= 1f)
            index--;
            return index;
        }
    }

    public void UpdateIndicators()
    {
        for (var i = 0; i < _indicatorStepHolders.Length; i++)
        {
            if (i == CurrentIndicator)
            {
                SetIndicatorState(CurrentIndicator, true);
            }
            else
            {
                SetIndicatorState(i, false);
            }
        }
    }

    private void SetIndicatorState(int stepNumber, bool state)
    {
        var color = _indicatorStepHolders[stepNumber].color;
       
        // Only alpha changes; the image's RGB stays as it was.
        _indicatorStepHolders[stepNumber].color = new Color(color.r, color.g, color.b, state ? 1f : 0f);
    }
}
