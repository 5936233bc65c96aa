// http://answers.unity3d.com/questions/321503/2d-camera-for-2d-games.html

using System;
using UnityEngine;

// http://wiki.unity3d.com/index.php?title=BatchSprites

[Serializable]
public class DraveviaSprite
{
    /// <summary>
    /// Each new sprite takes the next value of the shared id counter, so ids start at 1 and rise by
    /// one per construction across all batches. The position and UV arrays are stored as given, not
    /// copied, and the dirty flags start cleared.
    /// </summary>
    public DraveviaSprite(int priority, Vector2[] positions, Vector2[] uvs, Color colour, float depth, bool hidden)
    {
        m_Id = nextSpriteId;

        m_Priority = priority;
        m_Positions = positions;
        m_UVs = uvs;
        m_Colour = colour;
        m_Depth = depth;
        m_Hidden = hidden;
    }

    static int nextSpriteId
    {
        get
        {
            // Post-increment returns the current counter and then advances it, so the first read
            // yields 1 and the second yields 2.
            return m_NextSpriteId++;
        }
    }
    
    // Dirty flags
    protected bool IsDirtyFlagSet( DirtyFlags flag )
    {
        // True only when every bit of flag is set in m_DirtyFlags. Each named flag is a single
        // bit, so this tests whether that one kind of data changed since the last clear.
        return ((m_DirtyFlags & flag) == flag);
    }

    public bool dirtyPositions
    {
        get
        {
            return IsDirtyFlagSet(DirtyFlags.Positions);
        }
    }

    public bool dirtyUVs
    {
        get
        {
            return IsDirtyFlagSet(DirtyFlags.UVs);
        }
    }
    
    public bool dirtyColour
    {
        get
        {
            return IsDirtyFlagSet(DirtyFlags.Colour);
        }
    }

    public bool dirtyDepth
    {
        get
        {
            return IsDirtyFlagSet(DirtyFlags.Depth);
        }
    }
    
    public bool dirtyHidden
    {
        get
        {
            return IsDirtyFlagSet(DirtyFlags.Hidden);
        }
    }

    public void ClearDirtyFlags()
    {
        // SpriteBatch calls this after copying the sprite into its mesh arrays, so the next
        // refresh skips data that has not changed since.
        m_DirtyFlags = DirtyFlags.None;
    }
    
    // Accessors
    public int id
    {
        get
        {
            return m_Id;
        }
    }

    public int priority
    {
        get
        {
            return m_Priority;
        }
    }

    public Vector2[] positions
    {
        set
        {   
            // Compares the four corners element by element and marks positions dirty only if one
            // differs, so both arrays need at least four elements. Editing the current array in
            // place and assigning it back compares equal, so no flag is set.
            if (   (m_Positions[0] != value [0])
                || (m_Positions[1] != value [1])
                || (m_Positions[2] != value [2])
                || (m_Positions[3] != value [3]))
            {
                m_Positions = value;
                m_DirtyFlags |= DirtyFlags.Positions;
            }
        }
        get
        {
            // Returns the stored array itself, so writes through it change the sprite without
            // setting any dirty flag.
            return m_Positions;
        }
    }

    public Vector2[] uvs
    {
        set
        {
            if (   (m_UVs[0] != value[0])
                || (m_UVs[1] != value[1])
                || (m_UVs[2] != value[2])
                || (m_UVs[3] != value[3]))
            {
                m_UVs = value;
                m_DirtyFlags |= DirtyFlags.UVs;
            }
        }
        get
        {
            return m_UVs;
        }
    }

    public Color colour
    {
        set
        {
            // Colour, depth and hidden follow the same pattern: an equal value leaves the flags
            // untouched, so reassigning the current value does not trigger a mesh update.
            if (!m_Colour.Equals(value))
            {
                m_Colour = value;
                m_DirtyFlags |= DirtyFlags.Colour;
            }
        }
        get
        {
            return m_Colour;
        }
    }

    public float depth
    {
        set
        {
            if (!m_Depth.Equals(value))
            {
                m_Depth = value;
                m_DirtyFlags |= DirtyFlags.Depth;
            }
        }
        get
        {
            return m_Depth;
        }
    }
    
    public bool hidden
    {
        set
        {
            if (!m_Hidden.Equals(value))
            {
                m_Hidden = value;
                m_DirtyFlags |= DirtyFlags.Hidden;
            }
        }
        get
        {
            return m_Hidden;
        }
    }

    public static readonly int DefaultPriority = 0;
    public static readonly Color DefaultColour = Color.white;
    public static readonly float DefaultDepth = 0.0f;

    // Debugging
    override public string ToString()
    {
        // Builds a one-line dump for logging, printing each UV component to two decimals.
        string pPositions = String.Empty;
        foreach (var position in m_Positions)
        {
            pPositions += position.ToString();
        }

        string pUVs = String.Empty;
        foreach (var uv in m_UVs)
        {
            pUVs += uv.ToString("F2");
        }

        return String.Format("[Sprite] m_Id={0}, m_Priority={1}, m_Positions={2}, m_UVs={3}, m_Colour={4}, m_Depth={5}, m_Hidden={6}",
                             m_Id,
                             m_Priority,
                             pPositions,
                             pUVs,
                             m_Colour,
                             m_Depth,
                             m_Hidden
                             );
    }

    // Dirty flags

    [Flags]
    protected enum DirtyFlags
    {
        None        =   0,

        Positions   =   1,
        UVs         =   2,
        Colour      =   4,
        Depth       =   8,
        Hidden      =   16,

        /// <summary>
        /// All sets eight bits, covering the five defined flags.
        /// </summary>
        All         =   0xff,
    }

    protected DirtyFlags m_DirtyFlags;

    // Members
    protected int m_Id = 0;
    
    protected int m_Priority = DefaultPriority;
    
    protected Vector2[] m_Positions = null;
    protected Vector2[] m_UVs = null;

    protected Color m_Colour = DefaultColour;
    
    protected float m_Depth = DefaultDepth;
    protected bool m_Hidden = false;
    
    private static int m_NextSpriteId = 1;
}
