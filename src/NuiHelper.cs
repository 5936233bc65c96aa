/*
 * Converts between orthographic camera space and the control renderer's space. It measures the
 * full view size of a camera, chooses which of a renderer's cameras to measure, offsets a rect by
 * where the rendering camera's viewport sits, and scales normalised points to ortho units.
 */
using UnityEngine;

public static class NuiHelper
{
    public static Vector2 OrthoSize(Camera camera)
    {
        // orthographicSize is half the view height, so size 5 with aspect 1.5 gives a 15 by 10
        // view.
        float orthoHeight = camera.orthographicSize * 2.0f;
        float orthoWidth = orthoHeight * camera.aspect;

        return new Vector2(orthoWidth, orthoHeight);
    }

    public static Vector2 OrthoSize(NuiControlRenderer renderer)
    {
        // The primary camera sets the size when it is assigned; otherwise the rendering camera
        // does.
        Camera camera = renderer.primaryCamera == null ? renderer.renderingCamera.GetComponent<Camera>() : renderer.primaryCamera.GetComponent<Camera>();
        return OrthoSize(camera);
    }

    public static Rect TransformTouchBoxRect(Rect rect, NuiControlRenderer renderer)
    {
        Vector2 orthoSize = OrthoSize(renderer);
        // The size may come from the primary camera, but the viewport rect and the position always
        // come from the rendering camera.
        return TransformTouchBoxRect(rect, renderer.renderingCamera.GetComponent<Camera>().rect, renderer.renderingCamera.GetComponent<Camera>().transform.position, orthoSize);
    }

    public static Vector2 ConvertTouchPosToOrthoPos(Vector2 pos, NuiControlRenderer renderer)
    {
        Vector2 orthoSize = OrthoSize(renderer);
        return ConvertTouchPosToOrthoPos(pos, orthoSize);
    }

    private static Rect TransformTouchBoxRect(Rect rect, Rect cameraRect, Vector2 cameraPos, Vector2 orthoSize)
    {
        float halfOrthoWidth = orthoSize.x * 0.5f;
        float halfOrthoHeight = orthoSize.y * 0.5f;

        Rect cameraRenderingRect = new Rect();
        // With a 16 by 10 view and a viewport of x 0.5, y 0, width 0.5, height 1, the region spans
        // x 0 to 8 and y -5 to 5 and is centred at (4, 0). A camera at the origin then shifts the
        // rect by (4, 0).
        cameraRenderingRect.xMin = Mathf.Lerp(-halfOrthoWidth, halfOrthoWidth, cameraRect.x);
        cameraRenderingRect.yMin = Mathf.Lerp(-halfOrthoHeight, halfOrthoHeight, cameraRect.y);
        cameraRenderingRect.xMax = cameraRenderingRect.xMin + cameraRect.width * orthoSize.x;
        cameraRenderingRect.yMax = cameraRenderingRect.yMin + cameraRect.height * orthoSize.y;

        //              Cr.x   +   Tw.cx
        // ---------------|-------/--|------------
        //       Cr.xm    | Cx   Tc  |  Cyx
        //

        float centerDeltaX = Mathf.Lerp(cameraRenderingRect.xMin, cameraRenderingRect.xMax, 0.5f) - cameraPos.x;
        float centerDeltaY = Mathf.Lerp(cameraRenderingRect.yMin, cameraRenderingRect.yMax, 0.5f) - cameraPos.y;

        Rect translatedRect = rect;
        translatedRect.x += centerDeltaX;
        translatedRect.y += centerDeltaY;

        return translatedRect;
    }

    private static Vector2 ConvertTouchPosToOrthoPos(Vector2 pos, Vector2 orthoSize)
    {
        float halfOrthoWidth = orthoSize.x * 0.5f;
        float halfOrthoHeight = orthoSize.y * 0.5f;
        // Scales by the half sizes, so input (0.5, -1) on a 16 by 10 view becomes (4, -5), and ±1
        // reaches the view edge.
        return new Vector2(pos.x * (halfOrthoWidth), pos.y * (halfOrthoHeight));
    }
}
