/// Stand-in for Managed DirectX 9 (Microsoft.DirectX): the vector and matrix math is computed
/// for real on System.Numerics; nothing here talks to a graphics card.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Numerics = System.Numerics;

namespace Microsoft.DirectX
{

/// ******************************************************************* ///
///  Vectors
/// ******************************************************************* ///

public struct Vector2
{
	public float X, Y;
}

public struct Vector3
{
	public float X, Y, Z;

	public Vector3 (float x, float y, float z)
	{
		X = x;
		Y = y;
		Z = z;
	}
}


/// ******************************************************************* ///
///  Matrix (row vectors, left-handed, as Direct3D uses them)
/// ******************************************************************* ///

public struct Matrix
{
	readonly Numerics.Matrix4x4 Value;

	Matrix (Numerics.Matrix4x4 value)
	{
		Value = value;
	}

	public static Matrix Translation (float x, float y, float z)
	{
		return new Matrix(Numerics.Matrix4x4.CreateTranslation(x, y, z));
	}

	public static Matrix Scaling (float x, float y, float z)
	{
		return new Matrix(Numerics.Matrix4x4.CreateScale(x, y, z));
	}

	public static Matrix RotationYawPitchRoll (float yaw, float pitch, float roll)
	{
		return new Matrix(Numerics.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll));
	}

	/// <summary>
	/// Maps the view depth zn..zf to 0..1, looking along +Z.
	/// </summary>
	public static Matrix PerspectiveFovLH (float fieldOfViewY, float aspectRatio, float zn, float zf)
	{
		float Y = (float)(1 / Math.Tan(fieldOfViewY / 2));
		float Depth = zf / (zf - zn);
		return new Matrix(new Numerics.Matrix4x4(
			Y / aspectRatio, 0, 0, 0,
			0, Y, 0, 0,
			0, 0, Depth, 1,
			0, 0, -zn * Depth, 0));
	}

	public static Matrix operator * (Matrix left, Matrix right)
	{
		return new Matrix(left.Value * right.Value);
	}
}


/// ******************************************************************* ///
///  DirectXException
/// ******************************************************************* ///

public class DirectXException : Exception
{
	public string ErrorString { get; private set; }

	public DirectXException (string message, string errorString) : base(message)
	{
		ErrorString = errorString;
	}
}


/// ******************************************************************* ///
///  GraphicsStream: a locked buffer's memory
/// ******************************************************************* ///

public class GraphicsStream : MemoryStream
{
	public GraphicsStream (byte[] buffer) : base(buffer)
	{
	}

	/// <summary>
	/// Copies an array of structures into the buffer byte for byte.
	/// </summary>
	public void Write (Array data)
	{
		int Size = Marshal.SizeOf(data.GetType().GetElementType()) * data.Length;
		byte[] Bytes = new byte[Size];
		GCHandle Handle = GCHandle.Alloc(data, GCHandleType.Pinned);
		try {Marshal.Copy(Handle.AddrOfPinnedObject(), Bytes, 0, Size);}
		finally {Handle.Free();}
		Write(Bytes, 0, Size);
	}
}

}
