/*
 * Computes a sprite's axis-aligned bounds from its four corner positions, taking the smallest and
 * largest x and y independently and combining them into a Rect.
 */
using UnityEngine;

public static class SpriteExtensions
{
    public static Vector2 GetMin(this DraveviaSprite sprite)
    {
        Vector2 min = Vector2.zero;
        // x and y are minimised separately, so corners (0,2), (1,-1), (3,0), (2,4) give min (0,-1)
        // even though no corner sits there.
        min.x = Mathf.Min
            (   Mathf.Min
                ( Mathf.Min(sprite.positions [0].x, sprite.positions [1].x), sprite.positions [2].x),
                  sprite.positions [3].x
            );
        min.y = Mathf.Min
            (   Mathf.Min
                ( Mathf.Min(sprite.positions [0].y, sprite.positions [1].y), sprite.positions [2].y),
                  sprite.positions [3].y
            );
        return min;
    }

    public static Vector2 GetMax(this DraveviaSprite sprite)
    {
        Vector2 max = Vector2.zero;
        max.x = Mathf.Max
            (   Mathf.Max
                ( Mathf.Max(sprite.positions[0].x, sprite.positions[1].x), sprite.positions[2].x),
                  sprite.positions[3].x
            );
        max.y = Mathf.Max
            (   Mathf.Max
                ( Mathf.Max(sprite.positions[0].y, sprite.positions[1].y), sprite.positions[2].y),
                  sprite.positions[3].y
            );
        return max;
    }
        
    public static Rect GetRect(this DraveviaSprite sprite)
    {
        Rect rect = new Rect();

        Vector2 min = sprite.GetMin();
        Vector2 max = sprite.GetMax();

        // With those example corners this yields xMin 0, yMin -1, xMax 3 and yMax 4, a 3 by 5
        // rect.
        rect.xMin = min.x;
        rect.yMin = min.y;
        rect.xMax = max.x;
        rect.yMax = max.y;

        return rect;
    }
}
