/// Stand-in for Managed DirectX 9 (Microsoft.DirectX.Direct3D.Device): keeps the states set on
/// its members so that they can be read back, clears and writes text into a back buffer and
/// presents it on its window. Triangles and meshes are not drawn: it is not a renderer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{

public class PresentParameters
{
	public bool Windowed;
	public Format BackBufferFormat;
	public int BackBufferWidth;
	public int BackBufferHeight;
	public int FullScreenRefreshRateInHz;
	public DepthFormat AutoDepthStencilFormat;
	public PresentInterval PresentationInterval;
	public MultiSampleType MultiSample;
	public SwapEffect SwapEffect;
	public bool EnableAutoDepthStencil;
}

public class RenderStateManager
{
	public bool ZBufferEnable, StencilEnable, Lighting, SpecularEnable, AlphaBlendEnable, AlphaTestEnable;
	public Cull CullMode;
	public FillMode FillMode;
	public ShadeMode ShadeMode;
	public Blend SourceBlend, DestinationBlend;
	public ColorSource DiffuseMaterialSource;
	public Color Ambient;
}

public class Sampler
{
	public TextureFilter MinFilter, MagFilter, MipFilter;
	public int MaxAnisotropy, MaxMipLevel;
}

public class Light
{
	public LightType Type;
	public Color Diffuse;
	public Vector3 Position, Direction;
	public float Range;
	public bool Enabled;
}

public class Transforms
{
	public Matrix Projection, View, World;
}


/// ******************************************************************* ///
///  Device
/// ******************************************************************* ///

public class Device
{
	public readonly Control RenderWindow;
	public readonly CreateFlags CreationFlags;
	public readonly PresentParameters PresentationParameters;

	public readonly RenderStateManager RenderState = new RenderStateManager();
	public readonly Sampler[] SamplerState = new Sampler[8];
	public readonly Light[] Lights = new Light[8];
	public readonly Transforms Transform = new Transforms();
	public Material Material;
	public VertexBuffer StreamSource;
	public VertexFormats VertexFormat;
	public Bitmap BackBuffer {get; private set;}

	/// <summary>
	/// Raised when a full-screen device's window loses the focus, since the device is lost then.
	/// </summary>
	public event EventHandler DeviceLost;

	/// <summary>
	/// A full-screen device takes its window over the screen at the back-buffer size, and fails
	/// when that is larger than the current display mode.
	/// </summary>
	public Device (int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
	{
		RenderWindow = renderWindow;
		CreationFlags = behaviorFlags;
		PresentationParameters = presentationParameters;
		for (int i=0; i<8; i++) {SamplerState[i] = new Sampler(); Lights[i] = new Light();}

		Form Window = renderWindow.FindForm();
		if (!presentationParameters.Windowed)
		{
			DisplayMode Mode = Manager.Adapters.Default.CurrentDisplayMode;
			if (presentationParameters.BackBufferWidth > Mode.Width || presentationParameters.BackBufferHeight > Mode.Height)
				throw new DirectXException("The back buffer is larger than the display mode.", "D3DERR_NOTAVAILABLE");

			Window.FormBorderStyle = FormBorderStyle.None;
			Window.StartPosition = FormStartPosition.Manual;
			Window.Location = new Point(0, 0);
			Window.ClientSize = new Size(presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight);
			Window.TopMost = true;
			Window.Show();
			Window.Deactivate += delegate {if (DeviceLost != null) DeviceLost(this, EventArgs.Empty);};
		}
		renderWindow.Paint += delegate (object sender, PaintEventArgs e) {e.Graphics.DrawImageUnscaled(BackBuffer, 0, 0);};
		BackBuffer = new Bitmap(renderWindow.ClientSize.Width, renderWindow.ClientSize.Height);
	}

	public void Clear (ClearFlags flags, Color color, float zdepth, int stencil)
	{
		if (BackBuffer.Size != RenderWindow.ClientSize)
			BackBuffer = new Bitmap(RenderWindow.ClientSize.Width, RenderWindow.ClientSize.Height);
		using (Graphics graphics = Graphics.FromImage(BackBuffer))
			graphics.Clear(color);
	}

	/// <summary>
	/// Copies the back buffer onto the window at once, through the window's Paint.
	/// </summary>
	public void Present ()
	{
		RenderWindow.Invalidate();
		RenderWindow.Update();
	}

	public void BeginScene ()
	{
	}

	public void EndScene ()
	{
	}

	public void SetTextureStageState (int stage, TextureStageStates state, int value)
	{
	}

	public void SetTexture (int stage, Texture texture)
	{
	}

	public void SetStreamSource (int streamNumber, VertexBuffer streamData, int offsetInBytes)
	{
		StreamSource = streamData;
	}

	/// <summary>
	/// Fails while the stream's buffer is locked.
	/// </summary>
	public void DrawPrimitives (PrimitiveType primitiveType, int startVertex, int primitiveCount)
	{
		if (StreamSource.Locks > 0)
			throw new DirectXException("The vertex buffer is locked.", "D3DERR_INVALIDCALL");
	}
}

}
