/*
 * Checks that a SpriteBatch's mesh gives each sprite four vertices and two triangles, and that the
 * sprite created with the final flag true has all its vertices at zero.
 */
using UnityEngine;
using Xunit;

public class SpriteBatchTests : GameTest
{
	static Vector2[] Quad(float x, float y)
	{
		// Corner order: bottom-left, top-left, top-right, bottom-right.
		return new Vector2[] { new Vector2(x, y), new Vector2(x, y + 1), new Vector2(x + 1, y + 1), new Vector2(x + 1, y) };
	}

	[Fact]
	public void EachSpriteGetsFourVerticesAndSixIndicesAndAHiddenOneCollapses()
	{
		SpriteBatch batch = new GameObject("batch").AddComponent<SpriteBatch>();
		batch.sortingEnabled = false;
		batch.CreateSprite(Quad(2, 3), Quad(0, 0), Color.white, 1f, 0, false);
		batch.CreateSprite(Quad(5, 6), Quad(0, 0), Color.white, 1f, 0, true);
		Engine.Frame();

		Mesh mesh = batch.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new int[] { 0, 1, 2, 0, 2, 3, 4, 5, 6, 4, 6, 7 }, mesh.triangles);
		Vector3[] v = mesh.vertices;
		Assert.Equal(8, v.Length);
		// Quad(2, 3)'s third corner is (3, 4), with z 1.
		Assert.Equal(new Vector3(3, 4, 1), v[2]);
		for (int i = 4; i < 8; i++)
			Assert.Equal(Vector3.zero, v[i]);
		Assert.True(batch.GetComponent<MeshRenderer>().enabled);
	}
}
