/*
 * Draws one textured, colored rectangle as a four-vertex mesh built in code and assigned to the
 * sibling MeshFilter. Initialise creates or clears the mesh and fills it. The Update methods
 * rewrite vertices, UVs or colors from the public fields after those fields change, and each does
 * nothing until Initialise has run. Vertices run top-left, top-right, bottom-right, bottom-left,
 * and the UVs and colors follow that order.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("Su/Sprite")]
public class SuSprite : MonoBehaviour
{
    public UnityEngine.Vector2 origin;
    public UnityEngine.Vector2 size;
    public UnityEngine.Vector2 minUV;
    public UnityEngine.Vector2 maxUV;
    public UnityEngine.Color color;
    public UnityEngine.MeshFilter meshFilter;
    public UnityEngine.MeshRenderer meshRenderer;
    private UnityEngine.Mesh mesh;
    private UnityEngine.Vector3[] _positions = new UnityEngine.Vector3[4];
    private UnityEngine.Vector2[] _uvs = new UnityEngine.Vector2[4];
    private UnityEngine.Color[] _colors = new UnityEngine.Color[4];

    public UnityEngine.Color[] vertcolors = new UnityEngine.Color[4];

    private void Start()
    {
        this.Initialise();
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it restores a
    /// unit-sized white quad showing the full texture.
    /// </summary>
    private void Reset()
    {
        this.origin = UnityEngine.Vector2.zero;
        this.size = UnityEngine.Vector2.one;
        this.minUV = UnityEngine.Vector2.zero;
        this.maxUV = UnityEngine.Vector2.one;
        this.color = UnityEngine.Color.white;
        this.Initialise();
    }

    public void UpdateMesh()
    {
        this.UpdateMeshVertices();
        this.UpdateMeshUVs();
        this.UpdateMeshColors();
    }

    /// <summary>
    /// The quad is centred on the local origin and then shifted by minus origin; e.g. size (2,2)
    /// with origin (0.5,0) spans x from -1.5 to 0.5.
    /// </summary>
    public void UpdateMeshVertices()
    {
        if (this.mesh != null)
        {
            UnityEngine.Vector2 halfSize = this.size * 0.5f;
            UnityEngine.Vector3 offset = this.origin;
            this._positions[0] = new UnityEngine.Vector3(-halfSize.x, halfSize.y, 0f) - offset;
            this._positions[1] = new UnityEngine.Vector3(halfSize.x, halfSize.y, 0f) - offset;
            this._positions[2] = new UnityEngine.Vector3(halfSize.x, -halfSize.y, 0f) - offset;
            this._positions[3] = new UnityEngine.Vector3(-halfSize.x, -halfSize.y, 0f) - offset;
            this.mesh.vertices = this._positions;
            this.mesh.RecalculateBounds();
        }
    }

    /// <summary>
    /// Vertex 0, the top-left corner, takes minUV.x and maxUV.y, so the top of the texture maps to
    /// the top of the quad.
    /// </summary>
    public void UpdateMeshUVs()
    {
        if (this.mesh != null)
        {
            this._uvs[0] = new UnityEngine.Vector2(this.minUV.x, this.maxUV.y);
            this._uvs[1] = new UnityEngine.Vector2(this.maxUV.x, this.maxUV.y);
            this._uvs[2] = new UnityEngine.Vector2(this.maxUV.x, this.minUV.y);
            this._uvs[3] = new UnityEngine.Vector2(this.minUV.x, this.minUV.y);
            this.mesh.uv = this._uvs;
        }
    }

    public void UpdateMeshColors()
    {
        if (this.mesh != null)
        {
            for (int i = 0; i < 4; i++)
            {
                this._colors[i] = this.color;
            }
            this.mesh.colors = this._colors;
        }
    }

    /// <summary>
    /// Assigns vertcolors directly in vertex order, so it must hold four colors to match the
    /// vertices.
    /// </summary>
    public void UpdateMeshFourColors()
    {
        if (this.mesh != null)
        {
            this.mesh.colors = this.vertcolors;
        }
    }

    public void Initialise()
    {
        if (this.mesh == null)
            this.mesh = new UnityEngine.Mesh();
        this.meshFilter = this.gameObject.GetComponent<UnityEngine.MeshFilter>();
        this.meshFilter.sharedMesh = this.mesh;
        this.meshRenderer = this.gameObject.GetComponent<UnityEngine.MeshRenderer>();
        this.meshRenderer.castShadows = false;
        this.meshRenderer.receiveShadows = false;
        // Two triangles, 0-1-2 and 0-2-3, cover the quad.
        this.mesh.Clear();
        int[] triangles = new int[]
        {
            0,
            1,
            2,
            0,
            2,
            3
        };
        // Vertices are set before triangles because Unity reports an error for triangle indices
        // beyond the current vertex count, which is zero after Clear.
        this.UpdateMesh();
        this.mesh.triangles = triangles;
    }
}
