using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extension methods that grade a RectTransform by how many of its corners land on screen.
/// </summary>
public static class RendererVisibility
{
    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return rectTransform.CountCornersVisibleFrom(camera) == 4; // all 4 corners are visible
    }

    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return rectTransform.CountCornersVisibleFrom(camera) > 0; // at least one corner is visible
    }

    private static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        // Uses the whole screen, so a camera rendering into a smaller viewport is measured against
        // the wrong bounds.
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height); // Screen space bounds (assumes camera renders across the entire screen)
        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);

        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner; // Cached
        for (var i = 0; i < objectCorners.Length; i++) // For each corner in rectTransform
        {
            // Only x and y are tested, so points behind the camera can still count as visible.
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]); // Transform world space position of corner to screen space
            if (screenBounds.Contains(tempScreenSpaceCorner)) // If the corner is inside the screen
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }
}
