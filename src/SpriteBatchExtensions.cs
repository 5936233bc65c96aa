// http://answers.unity3d.com/questions/321503/2d-camera-for-2d-games.html

using UnityEngine;

public static class SpriteBatchExtensions
{
    /// <summary>
    /// Every overload ends here, creating a sprite that is not hidden.
    /// </summary>
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2[] positions, Vector2[] uvs, Color color, float depth, int priority)
    {
        return batch.CreateSprite(positions, uvs, color, depth, priority, false);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2[] positions, Rect uvRect, Color color, float depth, int priority)
    {
        // UV corners run min-min, min-max, max-max, max-min, the same order the rect overload uses
        // for positions, so corner i of the quad samples corner i of the UV rect.
        Vector2[] uvs = new Vector2[4];

        uvs[0].x = uvRect.xMin;
        uvs[0].y = uvRect.yMin;
        uvs[1].x = uvRect.xMin;
        uvs[1].y = uvRect.yMax;
        uvs[2].x = uvRect.xMax;
        uvs[2].y = uvRect.yMax;
        uvs[3].x = uvRect.xMax;
        uvs[3].y = uvRect.yMin;

        return CreateSprite(batch, positions, uvs, color, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Rect rect, Rect uvRect, Color color, float depth, int priority)
    {
        Vector2[] positions = new Vector2[4];

        // Corner order matters because SpriteBatch joins corners 0,1,2 and 0,2,3 into two
        // triangles, which covers the rect only when the corners go round its edge.
        positions[0].x = rect.xMin;
        positions[0].y = rect.yMin;
        positions[1].x = rect.xMin;
        positions[1].y = rect.yMax;
        positions[2].x = rect.xMax;
        positions[2].y = rect.yMax;
        positions[3].x = rect.xMax;
        positions[3].y = rect.yMin;
        
        return CreateSprite(batch, positions, uvRect, color, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2[] positions, Vector2 minUV, Vector2 maxUV, Color color, float depth, int priority)
    {
        // Min and max UV become a rect sized by their difference, so (0.25, 0) to (0.5, 1) gives
        // width 0.25 and height 1.
        Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);

        return CreateSprite(batch, positions, uvRect, color, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Rect rect, Rect uvRect, float depth, int priority)
    {
        // Overloads without a colour use white.
        return CreateSprite(batch, rect, uvRect, Color.white, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Rect rect, Vector2 minUV, Vector2 maxUV, float depth, int priority)
    {
        Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);

        return CreateSprite(batch, rect, uvRect, Color.white, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, Rect uvRect, float depth, int priority)
    {
        // Position is the centre, so position (2, 3) with size (4, 2) gives a rect from x 0 to 4
        // and y 2 to 4.
        Rect rect = new Rect(position.x - size.x / 2.0f, position.y - size.y / 2.0f, size.x, size.y);

        return CreateSprite(batch, rect, uvRect, Color.white, depth, priority);
    }
    
    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, Vector2 minUV, Vector2 maxUV, float depth, int priority)
    {
        Rect rect = new Rect(position.x - size.x / 2.0f, position.y - size.y / 2.0f, size.x, size.y);
        Rect uvRect = new Rect(minUV.x, minUV.y, maxUV.x - minUV.x, maxUV.y - minUV.y);

        // Goes through the overload without a colour, so the sprite ends up white.
        return CreateSprite(batch, rect, uvRect, depth, priority);
    }

    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Rect rect, float depth, int priority)
    {
        // Without UVs the whole texture, 0 to 1 on both axes, is mapped.
        Rect uvRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

        return CreateSprite(batch, rect, uvRect, Color.white, depth, priority);
    }

    public static DraveviaSprite CreateSprite(this SpriteBatch batch, Vector2 position, Vector2 size, float depth, int priority)
    {
        Vector2 minUV = new Vector2(0.0f, 0.0f);
        Vector2 maxUV = new Vector2(1.0f, 1.0f);

        return CreateSprite(batch, position, size, minUV, maxUV, depth, priority);
    }
}
