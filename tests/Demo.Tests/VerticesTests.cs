using System;
using System.IO;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace Demo.Tests
{

public class VerticesTests
{
	/// <summary>
	/// Reads back what SetVertices wrote: per vertex the position, the normal and two texture
	/// coordinate pairs, 10 floats.
	/// </summary>
	static float[][] Written (object Shape)
	{
		VertexBuffer Locked = Reach.Get<VertexBuffer>(Shape, "vertexbuffer");
		Stream Buffer = Locked.Lock(0, 0, LockFlags.None);
		BinaryReader Reader = new BinaryReader(Buffer);
		float[][] Vertex = new float[Buffer.Length / 40][];
		for (int i=0; i<Vertex.Length; i++)
		{
			Vertex[i] = new float[10];
			for (int j=0; j<10; j++) Vertex[i][j] = Reader.ReadSingle();
		}
		Locked.Unlock();
		return Vertex;
	}

	static void Near (float[][] Expected, float[][] Actual)
	{
		for (int i=0; i<Expected.Length; i++)
			for (int j=0; j<10; j++)
				Assert.True(Math.Abs(Expected[i][j] - Actual[i][j]) < 1e-4, "vertex " + i + " value " + j + ": " + Expected[i][j] + " != " + Actual[i][j]);
	}

	[Fact]
	public void CubeFansCloseOnTheirFacesAtEachLevelOfDetail ()
	{
		foreach (int Lod in new[] {1, 2, 3})
		{
			float[][] Vertex = Written(new Vertices.Cube(null, Lod, 0.5f));
			// Levels 1 and 3 write 6 fans of 10 vertices, 60 in all; level 2 writes 10 fans, 100
			// in all.
			Assert.Equal(Lod == 2 ? 100 : 60, Vertex.Length);
			for (int Fan=0; Fan<Vertex.Length; Fan+=10)
			{
				// Each fan's second vertex repeats as its last, closing the ring.
				Assert.Equal(Vertex[Fan + 1], Vertex[Fan + 9]);
				for (int i=Fan; i<Fan+10; i++)
				{
					// Every point of a fan lies on its face, Side away along the face normal.
					float Distance = Vertex[i][0] * Vertex[i][3] + Vertex[i][1] * Vertex[i][4] + Vertex[i][2] * Vertex[i][5];
					Assert.True(Math.Abs(Distance - 0.5f) < 1e-6, "LOD " + Lod + " vertex " + i);
				}
			}
		}
	}

	[Fact]
	public void MorphsUndoEachOtherAndResetRestoresTheShape ()
	{
		Vertices.Cube Cube = new Vertices.Cube(null, 2, 1);
		float[][] Shape = Written(Cube);

		Cube.MorphCentersUp(0.3f);
		Assert.NotEqual(Shape, Written(Cube));
		Cube.MorphCentersDown(0.3f);
		Near(Shape, Written(Cube));

		Cube.MorphCornersUp(0.2f);
		Assert.NotEqual(Shape, Written(Cube));
		Cube.MorphCornersDown(0.2f);
		Near(Shape, Written(Cube));

		Cube.MorphCornersUp(0.2f);
		Cube.MorphCentersUp(0.1f);
		Cube.Reset();
		// Reset followed by TextureScale(1) gives back the shape as the constructor wrote it,
		// within 1e-4.
		Cube.TextureScale(1);
		Near(Shape, Written(Cube));
	}

	[Fact]
	public void TwistAtAngleZeroKeepsTheCubesOwnCorners ()
	{
		foreach (int Lod in new[] {1, 2})
		{
			Vertices.Cube Cube = new Vertices.Cube(null, Lod, 1);
			float[][] Shape = Written(Cube);
			Cube.TwistY(0, 4);
			Near(Shape, Written(Cube));
			// The first argument is the angle: 0 changes nothing whatever the second is, while 0.1
			// with a second of 0 does change the shape.
			Cube.TwistY(0.1, 0);
			Assert.NotEqual(Shape, Written(Cube));
		}
	}

	[Fact]
	public void TextureScaleStretchesTheTextureCoordinates ()
	{
		Vertices.Rectangle Rectangle = new Vertices.Rectangle(null, 5, 1);
		Rectangle.TextureScale(4);
		float[][] Flat = Written(Rectangle);
		Assert.Equal(new float[] {0, 0, 0, 0, 0, 1, 2, 2, 2, 2}, Flat[0]);
		// With scale 4, vertex 0 sits at the origin with texture pairs (2,2), and vertex 3 sits at
		// (5,-5,0) with pairs (4,4). Both have the normal (0,0,1).
		Assert.Equal(new float[] {5, -5, 0, 0, 0, 1, 4, 4, 4, 4}, Flat[3]);

		Vertices.Cube Cube = new Vertices.Cube(null, 1, 1);
		Cube.TextureScale(3);
		float[][] Scaled = Written(Cube);
		foreach (float[] Vertex in Scaled)
			Assert.True(Vertex[6] >= 0 && Vertex[6] <= 3 && Vertex[7] >= 0 && Vertex[7] <= 3 && Vertex[6] == Vertex[8] && Vertex[7] == Vertex[9]);
		// Scale 3 keeps every coordinate within 0 to 3 with both pairs equal, and the first vertex
		// sits at 1.5, the middle of that range.
		Assert.Equal(new float[] {1.5f, 1.5f}, new[] {Scaled[0][6], Scaled[0][7]});
	}
}

}
