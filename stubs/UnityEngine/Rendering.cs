// Stand-in for the Unity engine (nothing is drawn): meshes, materials, renderers and cameras keep their values only.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				foreach (int i in m_Triangles) if (i >= value.Length) { System.Console.Error.WriteLine("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array."); return; }
				m_Vertices = (Vector3[])value.Clone();
			}
		}
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				foreach (int i in value) if (i < 0 || i >= m_Vertices.Length) { System.Console.Error.WriteLine("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
				m_Triangles = (int[])value.Clone();
			}
		}
		public void Clear() { m_Vertices = new Vector3[0]; m_UV = new Vector2[0]; m_Colors = new Color[0]; m_Triangles = new int[0]; }
		public void RecalculateBounds() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		/// <summary>
		/// mesh returns the same object as sharedMesh, whereas Unity's mesh getter gives the filter
		/// its own copy on first access.
		/// </summary>
		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class Renderer : Component
	{
		Material m_Material;
		/// <summary>
		/// material returns the assigned object itself, whereas Unity's getter gives the renderer
		/// its own copy; sharedMaterial is absent.
		/// </summary>
		public Material material { get { return m_Material; } set { m_Material = value; } }
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public sealed class Camera : Behaviour
	{
		float m_Aspect = -1;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : pixelWidth / (float)pixelHeight; } set { m_Aspect = value; } }
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
	}
}
