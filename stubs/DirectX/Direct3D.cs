/// Stand-in for Managed DirectX 9 (Microsoft.DirectX.Direct3D): the enumerations, the adapter
/// and caps of a stand-in device, and the D3DX loaders. It is not a renderer.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{

public enum Format {Unknown, X8R8G8B8}
public enum DepthFormat {D16, D24S8, D24X4S4, D24X8, D32}
public enum PresentInterval {One, Two, Immediate}
public enum MultiSampleType {None, TwoSamples, FourSamples}
public enum TextureFilter {None, Point, Linear, Anisotropic}
public enum ShadeMode {Flat, Gouraud, Phong}
public enum DeviceType {Hardware}
[Flags] public enum CreateFlags {SoftwareVertexProcessing = 1, HardwareVertexProcessing = 2, FpuPreserve = 4, MultiThreaded = 8}
public enum SwapEffect {Discard}
public enum FillMode {Solid, WireFrame}
public enum Cull {CounterClockwise}
public enum Blend {SourceColor, InvSourceColor, InvSourceAlpha}
public enum ColorSource {Color1}
public enum TextureStageStates {ColorOperation, AlphaOperation}
public enum TextureOperation {Disable, Modulate}
public enum FontWeight {Regular}
public enum CharacterSet {Default}
public enum Precision {Default}
public enum FontQuality {Default}
public enum PitchAndFamily {DefaultPitch}
public enum MeshFlags {Dynamic}
public enum LightType {Point, Directional}
[Flags] public enum ClearFlags {Target = 1, ZBuffer = 2}
[Flags] public enum VertexFormats {Position = 1, Normal = 2, Texture2 = 4}
[Flags] public enum Usage {Dynamic = 1, WriteOnly = 2}
public enum Pool {Default}
public enum LockFlags {None}
public enum PrimitiveType {TriangleFan}


/// ******************************************************************* ///
///  Manager: the one stand-in adapter, on this machine's primary screen
/// ******************************************************************* ///

public static class Manager
{
	public static readonly AdapterList Adapters = new AdapterList();

	public static Caps GetDeviceCaps (int adapter, DeviceType deviceType)
	{
		// Caps are fixed here rather than queried from the card: anisotropy 16, shader versions
		// 2.0 and hardware transform and light. Direct3D reports what the installed card supports.
		return new Caps();
	}
}

public class AdapterList
{
	public AdapterInformation Default {get {return new AdapterInformation();}}
}

public class AdapterInformation
{
	public int Adapter {get {return 0;}}
	public AdapterDetails Information {get {return new AdapterDetails();}}

	public DisplayMode CurrentDisplayMode
	{
		get
		{
			DisplayMode Mode;
			Mode.Width = Screen.PrimaryScreen.Bounds.Width;
			Mode.Height = Screen.PrimaryScreen.Bounds.Height;
			// The refresh rate is always 60 here, whatever the screen runs at. Direct3D reports
			// the display mode's own rate.
			Mode.RefreshRate = 60;
			return Mode;
		}
	}
}

public class AdapterDetails
{
	public string Description {get {return "Managed DirectX stand-in adapter";}}
	public string DriverName {get {return "stand-in.dll";}}
	public Version DriverVersion {get {return new Version(9, 0, 0, 0);}}
}

public struct DisplayMode
{
	public int Width, Height, RefreshRate;
}

public class Caps
{
	public DeviceCaps DeviceCaps {get {return new DeviceCaps();}}
	public int MaxAnisotropy {get {return 16;}}
	public Version PixelShaderVersion {get {return new Version(2, 0);}}
	public Version VertexShaderVersion {get {return new Version(2, 0);}}
}

public class DeviceCaps
{
	public bool SupportsHardwareTransformAndLight {get {return true;}}
}


public static class Geometry
{
	public static float DegreeToRadian (float degree)
	{
		return (float)(degree * Math.PI / 180);
	}
}


/// ******************************************************************* ///
///  Resources
/// ******************************************************************* ///

public struct Material
{
	public Color Diffuse, Ambient, Specular, Emissive;
}

public class Texture
{
}

public static class TextureLoader
{
	/// <summary>
	/// Throws when the file is missing or is no image.
	/// </summary>
	public static Texture FromFile (Device device, string srcFile)
	{
		new Bitmap(srcFile).Dispose();
		return new Texture();
	}
}

/// <summary>
/// Drawing a mesh draws nothing.
/// </summary>
public class Mesh
{
	/// <summary>
	/// Throws when the file is missing.
	/// </summary>
	public static Mesh FromFile (string filename, MeshFlags options, Device device)
	{
		File.ReadAllBytes(filename);
		return new Mesh();
	}

	public static Mesh TextFromFont (Device device, System.Drawing.Font font, string text, float deviation, float extrusion)
	{
		return new Mesh();
	}

	public void DrawSubset (int attributeID)
	{
	}
}

public class VertexBuffer
{
	readonly byte[] Memory;
	internal int Locks;

	public VertexBuffer (Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
	{
		Memory = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeVertexType) * numVerts];
	}

	/// <summary>
	/// The whole buffer is locked whatever the offset and size, until as many Unlocks.
	/// </summary>
	public GraphicsStream Lock (int offsetToLock, int sizeToLock, LockFlags flags)
	{
		Locks++;
		return new GraphicsStream(Memory);
	}

	public void Unlock ()
	{
		Locks--;
	}
}

/// <summary>
/// Writes text into the device's back buffer with the System.Drawing font of that height and face.
/// </summary>
public class Font : IDisposable
{
	readonly Device device;
	readonly System.Drawing.Font font;

	public Font (Device device, int height, int width, FontWeight weight, int miplevels, bool italic, CharacterSet charset, Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName)
	{
		this.device = device;
		// Only the height and face are used; width, weight, italic and the other arguments are
		// ignored. D3DX builds its font from them.
		font = new System.Drawing.Font(faceName, height, GraphicsUnit.Pixel);
	}

	public void DrawText (object sprite, string text, int x, int y, Color color)
	{
		using (Graphics graphics = Graphics.FromImage(device.BackBuffer))
		using (SolidBrush brush = new SolidBrush(color))
			graphics.DrawString(text, font, brush, x, y);
	}

	public void Dispose ()
	{
		font.Dispose();
	}
}

}
