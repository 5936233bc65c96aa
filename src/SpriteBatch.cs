// http://answers.unity3d.com/questions/321503/2d-camera-for-2d-games.html
using System.Collections.Generic;
using UnityEngine;
using System;

// http://wiki.unity3d.com/index.php?title=BatchSprites

[AddComponentMenu("Shared/Sprite Batch")]
public class SpriteBatch : MonoBehaviour
{
    //Public properties

    public Material material
    {
        set
        {
            // Skips the renderer when the value is unchanged; the renderer is created in Awake, so
            // this needs Awake to have run.
            if (m_Material != value)
            {
                m_Material = value;
                m_MeshRenderer.material = m_Material;
            }
        }
        get
        {
            return m_Material;
        }
    }
        
    // Sorting
    public bool sortingEnabled
    {
        set
        {
            // Read only when a sprite is created, so switching it on does not sort sprites already
            // in the list until another sprite is added.
            m_SortingEnabled = value;
        }
        
        get
        {
            return m_SortingEnabled;
        }
    }

    ////////////////////
    // Private Methods

    // Updating mesh
    void UpdateMesh(DraveviaSprite sprite, int spriteIndex)
    {
        // Each sprite owns four vertices at 4×index and six triangle indices at 6×index. Index 3
        // uses vertices 12 to 15 and writes (12,13,14) and (12,14,15) into slots 18 to 23.
        int vOffset = 4*spriteIndex;

        if (m_RebuildMesh)
        {
            int tOffset = 6 * spriteIndex;
            m_MeshTriangles[tOffset++] = vOffset;
            m_MeshTriangles[tOffset++] = vOffset + 1;
            m_MeshTriangles[tOffset++] = vOffset + 2;
            m_MeshTriangles[tOffset++] = vOffset;
            m_MeshTriangles[tOffset++] = vOffset + 2;
            m_MeshTriangles[tOffset++] = vOffset + 3;
        }

        // A hidden sprite collapses all four corners onto the origin at depth 0, a zero-area quad,
        // so toggling hidden must rewrite positions. On a rebuild every slot is written whatever
        // the flags say.
        if (sprite.dirtyPositions || sprite.dirtyDepth || sprite.dirtyHidden || m_RebuildMesh)
        {
            bool hide = sprite.hidden;
            float z = (hide) ? 0.0f : sprite.depth;
            for (int i = 0; i < 4; ++i)
            {
                m_MeshVertices[vOffset + i].x = hide ? 0.0f : sprite.positions[i].x;
                m_MeshVertices[vOffset + i].y = hide ? 0.0f : sprite.positions[i].y;
                m_MeshVertices[vOffset + i].z = z;
            }

            // Bounds are recomputed only after geometry changes, not after UV or colour edits.
            m_RecalculateBounds = true;
        }
        
        if (sprite.dirtyUVs || m_RebuildMesh)
        {
            for (int i = 0; i < 4; ++i)
            {
                m_MeshUVs[vOffset + i].x = sprite.uvs[i].x;
                m_MeshUVs[vOffset + i].y = sprite.uvs[i].y;
            }
        }

        if (sprite.dirtyColour || m_RebuildMesh)
        {
            for (int i = 0; i < 4; ++i)
            {
                m_MeshColors[vOffset + i] = sprite.colour;
            }
        }

        // Flags are cleared after copying, so later refreshes rewrite only what changes again.
        sprite.ClearDirtyFlags();
    }

    void UpdateMesh()
    {
        if (m_RebuildMesh)
        {
            // Clearing first lets a new, possibly smaller vertex array be assigned without the old
            // triangles indexing past its end.
            m_Mesh.Clear();
        }

        int count = m_Sprites.Count;

        int hiddenSpriteCount = 0;
        foreach (DraveviaSprite sprite in m_Sprites)
        {
            if (sprite.hidden)
            {
                hiddenSpriteCount++;
            }
        }

        bool isRenderable = false;
    
        if (count == 0)
        {
            m_MeshVertices = null;
            m_MeshUVs = null;
            m_MeshColors = null;
            m_MeshTriangles = null;
        }
        else if (count > 0)
        {
            // The renderer stays on only if some sprite is visible; three sprites that are all
            // hidden disable it.
            isRenderable = (count > hiddenSpriteCount);

            if (m_RebuildMesh)
            {
                // Arrays are resized only on a rebuild; otherwise they are reused and only dirty
                // sprites' slices change. For example, 5 sprites need 20 vertices and 30 indices.
                int verts = 4*count;
                m_MeshVertices = new Vector3 [verts];
                m_MeshUVs = new Vector2[verts];
                m_MeshColors = new Color[verts];
                
                int tris = 2*count;
                m_MeshTriangles = new int[3*tris];
            }

            int k = 0;
            foreach (DraveviaSprite sprite in m_Sprites)
            {
                UpdateMesh(sprite, k);
                k++;
            }

            // All four arrays are handed to the mesh on every refresh, even when only a colour
            // changed.
            m_Mesh.vertices = m_MeshVertices;
            m_Mesh.uv = m_MeshUVs;
            m_Mesh.colors = m_MeshColors;
            m_Mesh.triangles = m_MeshTriangles;

            if (m_RecalculateBounds)
            {
                m_Mesh.RecalculateBounds();
                m_RecalculateBounds = false;
            }
        }

        m_MeshRenderer.enabled = isRenderable;
        
        m_RebuildMesh = false;
    }
    
    // Protected Methods

    protected virtual void Awake()
    {
        m_Mesh = new Mesh();

        m_MeshFilter = gameObject.AddComponent<MeshFilter>();
        m_MeshFilter.mesh = m_Mesh;

        m_MeshRenderer = gameObject.AddComponent<MeshRenderer>();
        m_MeshRenderer.castShadows = false;
        m_MeshRenderer.receiveShadows = false;
        // The renderer starts off and is switched on by the first refresh that finds a visible
        // sprite.
        m_MeshRenderer.enabled = false;
    }

    protected virtual void Start()
    {
    	// Pushes m_Material to the renderer, which covers a material set in the inspector that the
    	// property setter never saw.
    	m_MeshRenderer.material = m_Material;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (m_SortRequired)
        {
            // Sorting before the mesh update makes list order, and so each sprite's vertex slot,
            // follow priority and then id.
            m_Sprites.Sort(new SpriteComparer());

            m_SortRequired = false;
        }

        if (m_RefreshRequired)
        {
            UpdateMesh();

            m_RefreshRequired = false;
        }
    }
    
    // Handle enabling / disabling
    protected virtual void OnEnable()
    {
        // Re-enabling schedules a refresh, which turns the renderer back on if any sprite is
        // visible.
        RefreshRequired();
    }

    protected virtual void OnDisable()
    {
        m_MeshRenderer.enabled = false;
    }

    // Visibility
    protected virtual void OnBecameVisible()
    {
        // Unused
    }

    protected virtual void OnBecameInvisible()
    {
        // Unused
    }

    // Management
    public virtual DraveviaSprite CreateSprite(Vector2[] positions, Vector2[] uvs, Color color, float depth, int priority, bool hidden)
    {
        // Create
        DraveviaSprite sprite = new DraveviaSprite(priority, positions, uvs, color, depth, hidden);
        
        // Add to list
        m_Sprites.Add(sprite);
        // Adding a sprite changes the array sizes, so a full rebuild is scheduled; the new sprite
        // is sorted in only when sorting is enabled.
        m_SortRequired = m_SortingEnabled;
        m_RebuildMesh = true;
        m_RefreshRequired = true;

        // Return
        return sprite;
    }

    public virtual void DestroySprite( DraveviaSprite sprite )
    {
        // Find in the list and remove
        int spriteID = sprite.id;
        // Looks the sprite up by id rather than by reference.
        int index = m_Sprites.FindIndex(s => s.id == spriteID);
        m_Sprites.RemoveAt(index);
        m_RebuildMesh = true;
        m_RefreshRequired = true;
    }

    public virtual void RefreshRequired()
    {
        // Sprite setters only set dirty flags, so after changing a sprite, callers call this for
        // the change to reach the mesh on the next Update.
        m_RefreshRequired = true;
    }

    // Members
    public Material m_Material;

    protected MeshFilter m_MeshFilter;
    protected MeshRenderer m_MeshRenderer;

    protected Mesh m_Mesh;
    
    protected Vector3[] m_MeshVertices;
    protected Vector2[] m_MeshUVs;
    protected Color[] m_MeshColors;
    protected int[] m_MeshTriangles;
    
    /// <summary>
    /// List order sets each sprite's slot in the mesh arrays.
    /// </summary>
    protected List<DraveviaSprite> m_Sprites = new List<DraveviaSprite>();

    protected bool m_SortingEnabled = true;
    protected bool m_SortRequired = false;
    protected bool m_RefreshRequired = false;
    protected bool m_RecalculateBounds = false;
    
    protected bool m_RebuildMesh = false;
}
