/*
 * A Windows Forms window owns a Managed DirectX device and plays a fixed-length, time-scripted 3D
 * demo inside a blocking loop run from its constructor. The constructor builds the device and then
 * calls Init, which loads every mesh, texture, light and the music. After that, each pass of the
 * loop calls Render. Render first calls TimeStep, which advances the clock and all rotation, orbit
 * and oscillation values, then calls Script, which switches effects on and off by absolute seconds
 * since start. Only then does Render draw. All of these methods share state through the class
 * fields and through the device's lights and render states. The loop ends on Escape, on device
 * loss, when a mesh fails to load, or when Time reaches 290 seconds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;
using static Demo.Vertices;

namespace Demo
{
	/// <summary>
	/// Holds the Direct3D device, every resource and all animation state for the demo. The
	/// constructor never returns until rendering stops.
	/// </summary>
	class Demo : Form
	{
		// ---  Global Variables ---
		private bool RENDER = false;
		/// <summary>
		/// When true, the loop skips Render but still pumps messages.
		/// </summary>
		private bool PAUSED = false;
		/// <summary>
		/// Created once in CreateDevice. Every loader and draw call uses it, so Init may run only
		/// after RENDER has become true.
		/// </summary>
		Device device = null;
		/// <summary>
		/// Fill mode that Script picks for the scene. Render forces Solid for the backgrounds,
		/// scroll planes and some text, then restores this value.
		/// </summary>
		FillMode FILLMODE = FillMode.Solid;
		private Color BackGroundColor = Color.FromArgb(255, 0, 0, 0);
		/// <summary>
		/// Grey level of the ambient light. Script fades it up at the start, down from 154 s, up
		/// again from 224 s and down from 280 s.
		/// </summary>
		private double color = 0;
		/// <summary>
		/// Alpha of material[2], used for the spheres. It falls from 255 to a floor of 10 between
		/// 230 and 236 s.
		/// </summary>
		private double Alpha = 255;
		/// <summary>
		/// Alphas written into material[4] (TextAlpha1) and material[5] (TextAlpha2) while the text
		/// windows run.
		/// </summary>
		private float TextAlpha1 = 0;
		private float TextAlpha2 = 0;
		/// <summary>
		/// Used directly as the view translation. TimeStep moves X and Y on a circle of radius 0.4
		/// (sin or cos divided by 2.5), while Z stays at 10.
		/// </summary>
		private Vector3 CameraPos = new Vector3(0, 0, 10);
		/// <summary>
		/// Each index matches the device.Lights slot it feeds. Directional lights read the same
		/// vector as their direction.
		/// </summary>
		private Vector3[] LightPos = new Vector3[8];
		/// <summary>
		/// Per-axis rotation switches for the central cube. Script clears them near the end, once
		/// each angle is within 0.1 rad past a whole turn.
		/// </summary>
		private bool PitchEnabled = true;
		private bool YawEnabled = true;
		private bool RollEnabled = true;
		private bool OrbitEnabled = true;
		/// <summary>
		/// Gates the eight-cube star groups in Render.
		/// </summary>
		private bool CubeStarsEnabled = false;
		/// <summary>
		/// Each Text_ flag gates one text group in Render. Script sets and clears each flag by time
		/// window.
		/// </summary>
		private bool Text_PelririxEnabled = false;
		private bool Text_PresentsEnabled = false;
		private bool Text_DemoEnabled = false;
		private bool Text_CodeEnabled = false;
		private bool Text_MusicEnabled = false;
		/// <summary>
		/// While true, TimeStep moves light 6 along its path and Render draws the glow box at that
		/// light's position.
		/// </summary>
		private bool PointLightEnabled = false;
		/// <summary>
		/// Index 0 drives the central cube and all spheres; indices 1 and 2 drive the two orbiting
		/// small cubes. Object_Cube reads these by its Index argument, and Orbit[0] stays zero.
		/// </summary>
		private float[] Pitch = new float[3];
		private float[] Yaw = new float[3];
		private float[] Roll = new float[3];
		private Vector3[] Orbit = new Vector3[3];
		/// <summary>
		/// Beat phase in seconds, cycling from 0 to 0.86 while the music windows in Script are
		/// active.
		/// </summary>
		private double STime = 0;
		/// <summary>
		/// Pulse scale factors for the cubes at index 1 (S1) and index 2 (S2). Each rests at 1.
		/// </summary>
		private float S1 = 1;
		private float S2 = 1;
		/// <summary>
		/// Ramp from 0 to 10 over two seconds that controls what share of frames are drawn in
		/// wireframe.
		/// </summary>
		private float Pls = 0;
		/// <summary>
		/// Starts just under 4 while its direction starts at 0. On the first TimeStep, 3.99 ≤ 4
		/// sets the direction to +1, so the scale then bounces between 4 and 15 at one unit per
		/// second.
		/// </summary>
		private float BackScroll_TextureScale = 3.99f;
		private float BackScroll_TextureScale_Dir;
		/// <summary>
		/// Starts at 0.0001, below the 0.1 floor, so the first TimeStep sets the direction to +0.5.
		/// After that the scale bounces between 0.1 and 1.
		/// </summary>
		private float AlphaCube_TextureScale = 0.0001f;
		private float AlphaCube_TextureScale_Dir;
		/// <summary>
		/// Distances of the three six-cube rings from each orbit point. They grow between 108 and
		/// 112 s and shrink between 116 and 120 s.
		/// </summary>
		private float CubeStep1 = 0;
		private float CubeStep2 = 0;
		private float CubeStep3 = 0;
		private float CubeStar1 = 0;
		private float CubeStar2 = 0;
		private float CubeStar3 = 0;
		/// <summary>
		/// Y stretch of the central cube. It grows by one per second from 250 s until it reaches
		/// about 3.
		/// </summary>
		private float ScaleY = 1;
		/// <summary>
		/// Angle passed to TwistY on the three stacked cubes. It bounces between ±π/6 once
		/// YawEnabled is false.
		/// </summary>
		private double Twist = 0;
		private double TwistDir = 0;
		private bool SphereInnerEnabled = false;
		private bool SphereOuterEnabled = false;
		/// <summary>
		/// Distance of the six inner spheres from the origin; it also sets the centres of the outer
		/// sphere groups.
		/// </summary>
		private float SphereTransInner = 0.4f;
		private float SphereTransOuter = 0;
		/// <summary>
		/// Starting z of each of the eight letters, spaced 5 apart. Each letter moves at 7.2 units
		/// per second, so they arrive about 0.69 s apart. Each one stops at the first value past
		/// -4.
		/// </summary>
		private float[] depth = { 20.0f, 25.0f, 30.0f, 35.0f, 40.0f, 45.0f, 50.0f, 55.0f };
		/// <summary>
		/// z of the title text and of point lights 4 and 5. It goes from 15 to -4 at 8 units per
		/// second, which takes about 2.4 s.
		/// </summary>
		private float TextZoom = 15;
		/// <summary>
		/// z of the central cube. From 23 s it drops from 25 to 0 at 40 units per second, which
		/// takes about 0.63 s.
		/// </summary>
		private float CubeZoom = 25;
		/// <summary>
		/// y of the closing credits. It starts at -5 and rises one unit per second from 272 s.
		/// </summary>
		private float TextScroll = -5;
		private bool TextScrollEnabled = false;
		/// <summary>
		/// RoundTime starts at 1.6 and wraps at 2π; it drives the orbits and the camera circle.
		/// Time holds seconds since StartTime. ElapsedTime is the step for this frame. FPSTime,
		/// FRAME and FRAMES feed ShowFPS.
		/// </summary>
		private double RoundTime = 1.6, RoundTime2 = 0, PausedTime, Time, LastTime, StartTime, ElapsedTime, FPSTime = 0, FPS = 0, FRAME = 0, FRAMES = 0;
		/// <summary>
		/// mesh[0] is drawn by Sphere and mesh[1] by Sphere_Low.
		/// </summary>
		private Mesh[] mesh = new Mesh[2];
		/// <summary>
		/// Extruded 3D text meshes built in LoadMeshFonts. Render and Text_Presents pick them by
		/// index.
		/// </summary>
		private Mesh[] meshfont = new Mesh[26];
		private Microsoft.DirectX.Direct3D.Font[] font = new Microsoft.DirectX.Direct3D.Font[1];
		/// <summary>
		/// Material is a struct. Assigning material[i].Diffuse edits the array element in place,
		/// while device.Material = material[i] copies it. A later change therefore reaches the
		/// device only when the material is assigned again, which Render does every frame.
		/// </summary>
		private Material[] material = new Material[7];
		/// <summary>
		/// Slot 0 is left null, so SetTexture(0, texture[0]) draws untextured, as the text does.
		/// </summary>
		private Texture[] texture = new Texture[15];
		/// <summary>
		/// Stays null when sound is off or the Audio constructor fails, so every use checks for
		/// null first.
		/// </summary>
		private Audio DemoMusic = null;
		private Vertices.Rectangle BackGround, BackScroll_1, BackScroll_2, Box;
		private Cube Cube_Center, Cube_Twist1, Cube_Twist2, Cube_Twist3, Cube_Small, Cube_Alpha;
		//------------------------

		public Demo()
		{
			// In windowed mode the client area is fixed at 640×480. In full screen the back buffer
			// size comes from the Interface settings instead.
			if (Interface.WINDOWED)
			{
				// Window Setup
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.FormBorderStyle = FormBorderStyle.FixedSingle;
				this.ClientSize = new Size(640, 480); // 480p
			}

			// CreateDevice sets RENDER to true only if the device was created. On failure, neither
			// Init nor the loop runs and the constructor returns.
			CreateDevice();
			if (RENDER)
			{
				// The window is shown before Init, so the loading text that Init presents is
				// visible.
				if (Interface.WINDOWED)
					this.Show();
				else
					Cursor.Hide();
				Init();
			}

			// Blocking render loop. Application.DoEvents pumps window messages so key presses and
			// closing still reach the form. The loop ends only when RENDER becomes false, which
			// happens on Escape, a missing mesh, device loss or at the script's end time.
			while (RENDER)
			{
				// Time is derived from TickCount, so the timeline keeps running while paused.
				// After a pause, Script jumps straight to the current time.
				if (!PAUSED)
					Render();
				// Once the script has called Application.Exit, pumping again would take its quit
				// message away from Application.Run.
				if (RENDER)
					Application.DoEvents();
			}
			// Brings the cursor back after full-screen mode.
			if (!Interface.WINDOWED)
				Cursor.Show();
		} // Demo()

		private void CreateDevice()
		{
			// Vertex processing mode comes from the Interface settings.
			CreateFlags Flags;
			if (Interface.HARDWARE_VERTEX_PROCESSING)
				Flags = CreateFlags.HardwareVertexProcessing;
			else
				Flags = CreateFlags.SoftwareVertexProcessing;

			// Without FpuPreserve, Direct3D may switch the FPU to single precision, which would
			// affect the double-precision timing math.
			if( Interface.FPU_PRESERVE )
				Flags |= CreateFlags.FpuPreserve;

			// Makes the device serialize its calls so it can be used from more than one thread.
			Flags |= CreateFlags.MultiThreaded;
			
			PresentParameters PP = new PresentParameters();
			PP.Windowed = Interface.WINDOWED;
			// In windowed mode, Format.Unknown takes the desktop format and the back buffer
			// follows the window size. Full screen needs an explicit format, size and refresh
			// rate.
			if (Interface.WINDOWED)
			{
				PP.BackBufferFormat = Format.Unknown;
			}
			else
			{
				PP.BackBufferFormat = Interface.FORMAT;
				PP.BackBufferWidth = Interface.WIDTH;
				PP.BackBufferHeight = Interface.HEIGHT;
				PP.FullScreenRefreshRateInHz = Interface.REFRESH;
			}
			// An automatic depth buffer is required because RenderStates enables Z buffering and
			// Render clears the Z buffer every frame.
			PP.AutoDepthStencilFormat = Interface.DEPTH_FORMAT;
			PP.PresentationInterval = Interface.PRESENT_INTERVAL;
			PP.MultiSample = Interface.FSAA;
			// Discard is the swap effect that multisampling requires.
			PP.SwapEffect = SwapEffect.Discard;
			PP.EnableAutoDepthStencil = true;

			try
			{
				device = new Device(Manager.Adapters.Default.Adapter, 
									DeviceType.Hardware,
									this, 
									Flags,
									PP);
				// A lost device ends the demo through OnDeviceLost.
				device.DeviceLost += new EventHandler(this.OnDeviceLost);
				RENDER = true;
			}
			catch (DirectXException d3dex)
			{
				// Shows the DirectX error and leaves RENDER false, so the constructor skips Init
				// and the loop.
				MessageBox.Show(d3dex.Message.ToString() + "\n" + d3dex.Source.ToString() + " - " + d3dex.ErrorString.ToString());
				RENDER = false;
			}
		} // CreateDevice()

		/// <summary>
		/// Ends the render loop and stops the music. The device is not reset, so the constructor's
		/// loop simply finishes.
		/// </summary>
		private void OnDeviceLost(object sender, EventArgs e)
		{
			RENDER = false;
			if( DemoMusic != null )
				DemoMusic.Stop();
		} // OnDeviceLost()

		/// <summary>
		/// Keys.Escape has the value 27, the same code as the Escape character, so it can be
		/// compared with KeyChar.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				if( DemoMusic != null )
					DemoMusic.Stop();
				// RENDER is cleared before Close so the loop exits as soon as DoEvents returns.
				RENDER = false;
				this.Close();
			}
		} // OnKeyPress()

		private void Init()
		{
			// Half the configured size is used both as the position of the loading text and for
			// the aspect ratio. Halving both sides keeps the ratio; for example, 640×480 gives
			// 320/240 = 1.33.
			int Width = Interface.WIDTH / 2, Height = Interface.HEIGHT / 2;
			Microsoft.DirectX.Direct3D.Font LoadingFont = new Microsoft.DirectX.Direct3D.Font(device, 40, 0, FontWeight.Regular, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.DefaultPitch, "Arial");
			// Presents one frame with the loading text before the slow loaders run. The font is
			// disposed right away.
			device.BeginScene();
			LoadingFont.DrawText(null, "Loading...", Width, Height, Color.Silver);
			device.EndScene();
			device.Present();
			LoadingFont.Dispose();
		
			float D3DFOV = (float)(Math.PI / 4);
			float fAspect = (float)Width / Height;
			// 45° vertical field of view with a near plane at 1 and a far plane at 1000. Anything
			// closer than 1 unit in view space is clipped.
			device.Transform.Projection = Matrix.PerspectiveFovLH(D3DFOV, fAspect, 1.0f, 1000.0f);

			RenderStates();
			LoadVertices();
			LoadMeshes();
			LoadMeshFonts();
			LoadFonts();
			LoadMaterials();
			LoadTextures();
			LoadEffects();
			LoadLights();

			// Music is loaded last, just before StartTime is taken, so playback and the script
			// clock start together.
			if( Interface.SOUND ) LoadMusic();
			
			// TickCount is in milliseconds, and TimeStep divides by 1000.
			StartTime = System.Environment.TickCount;
			LastTime = 0;
			// Seeds the step with one refresh period, for example 1/60 ≈ 0.0167 s. When
			// DISCREET_TIME is set, TimeStep never overwrites this value, so every frame advances
			// by this fixed amount.
			ElapsedTime =  1.0d / Manager.Adapters.Default.CurrentDisplayMode.RefreshRate;
			TwistDir = -0.1 * ElapsedTime;
			// The first TimeStep replaces this value, because the scale starts below 0.1.
			AlphaCube_TextureScale_Dir = (float)(0.01f * ElapsedTime);
		} // Init()

		private void RenderStates()
		{
			device.RenderState.ZBufferEnable = true;
			device.RenderState.StencilEnable = true;
			device.RenderState.Lighting = true;
			device.RenderState.SpecularEnable = true;
			
			// Triangles wound counter-clockwise as seen from the camera are culled.
			device.RenderState.CullMode = Cull.CounterClockwise;
			device.RenderState.FillMode = FillMode.Solid;
			device.RenderState.ShadeMode = Interface.SHADE_MODE;

			device.SamplerState[0].MinFilter = Interface.TEXTURE_FILTER;
			device.SamplerState[0].MagFilter = Interface.TEXTURE_FILTER;

			device.SamplerState[0].MaxAnisotropy = Interface.ANISOTROPY;
			// Mip filtering is set only when a mip level is configured. Otherwise the sampler
			// keeps its previous mip settings.
			if (Interface.MIP_LEVEL != 0)
			{
				device.SamplerState[0].MipFilter = Interface.TEXTURE_FILTER;
				device.SamplerState[0].MaxMipLevel = Interface.MIP_LEVEL;
			}

			device.RenderState.AlphaBlendEnable = true;
			device.RenderState.AlphaTestEnable = true;
			// Blending weights by colour rather than alpha: result = src × src + dst × (1 − src).
			// Dark pixels therefore come out mostly transparent, and bright ones mostly opaque.
			device.RenderState.SourceBlend = Blend.SourceColor;
			device.RenderState.DestinationBlend = Blend.InvSourceColor;
			device.RenderState.DiffuseMaterialSource = ColorSource.Color1;
			// Stage 0 ignores texture alpha and multiplies the texture colour by the lit diffuse
			// colour.
			device.SetTextureStageState(0, TextureStageStates.AlphaOperation, (int)TextureOperation.Disable);
			device.SetTextureStageState(0, TextureStageStates.ColorOperation, (int)TextureOperation.Modulate);
		} // RenderStates()

		private void LoadVertices()
		{
			// The background plane has a half-width of 200 units, so it still fills the view at
			// z = 20 under the 45° field of view; its texture repeats 300 times across it.
			BackGround = new Vertices.Rectangle(device, 200, 300);
			// The two scroll planes start with a repeat of 2. Render changes it every frame
			// through TextureScale.
			BackScroll_1 = new Vertices.Rectangle(device, 200, 2);
			BackScroll_2 = new Vertices.Rectangle(device, 200, 2);
			// Unit quad drawn at light 6's position as its glow.
			Box = new Vertices.Rectangle(device, 1, 1);
			Cube_Center = new Cube(device, 1, 1);
			Cube_Twist1 = new Cube(device, 2, 1);
			Cube_Twist2 = new Cube(device, 2, 1);
			Cube_Twist3 = new Cube(device, 2, 1);
			// Cube_Small and Cube_Alpha are separate instances because Script morphs them at
			// different rates.
			Cube_Small = new Cube(device, 1, 0.45f);
			Cube_Alpha = new Cube(device, 1, 0.5f);
		} // LoadVertices()

		/// <summary>
		/// If either file fails, the loop is stopped before it starts, though the remaining loaders
		/// in Init still run.
		/// </summary>
		private void LoadMeshes()
		{
			try
			{
				mesh[0] = Mesh.FromFile("Meshes/Sphere.x", MeshFlags.Dynamic, device);
				mesh[1] = Mesh.FromFile("Meshes/Ball.x", MeshFlags.Dynamic, device);
			}
			catch
			{
				RENDER = false;
				Application.Exit();
			}
		} // LoadMeshes()

		private void LoadMeshFonts()
		{
			// A 1-point font makes each text mesh about one unit tall. Each mesh uses deviation
			// 0.5 and extrusion depth 0.2.
			System.Drawing.Font TextFont = new System.Drawing.Font("ravie", 1);
			
			meshfont[0] = Mesh.TextFromFont(device, TextFont, "Pelririx", 0.5f, 0.2f);
			// Indices 1 to 6 hold single letters; Text_Presents reuses 3 and 4 for the repeated
			// letters.
			meshfont[1] = Mesh.TextFromFont(device, TextFont, "p", 0.5f, 0.2f);
			meshfont[2] = Mesh.TextFromFont(device, TextFont, "r", 0.5f, 0.2f);
			meshfont[3] = Mesh.TextFromFont(device, TextFont, "e", 0.5f, 0.2f);
			meshfont[4] = Mesh.TextFromFont(device, TextFont, "s", 0.5f, 0.2f);
			meshfont[5] = Mesh.TextFromFont(device, TextFont, "n", 0.5f, 0.2f);
			meshfont[6] = Mesh.TextFromFont(device, TextFont, "t", 0.5f, 0.2f);
			meshfont[7] = Mesh.TextFromFont(device, TextFont, "Thesis", 0.5f, 0.2f);
			meshfont[8] = Mesh.TextFromFont(device, TextFont, "Demo", 0.5f, 0.2f);
			meshfont[9] = Mesh.TextFromFont(device, TextFont, "Code:", 0.5f, 0.2f);
			meshfont[10] = Mesh.TextFromFont(device, TextFont, "Ixnevex", 0.5f, 0.2f);
			meshfont[11] = Mesh.TextFromFont(device, TextFont, ".NET C#", 0.5f, 0.2f);
			meshfont[12] = Mesh.TextFromFont(device, TextFont, "DirectX", 0.5f, 0.2f);
			meshfont[13] = Mesh.TextFromFont(device, TextFont, "Music by:", 0.5f, 0.2f);
			meshfont[14] = Mesh.TextFromFont(device, TextFont, "Astral Projection", 0.5f, 0.2f);
			meshfont[15] = Mesh.TextFromFont(device, TextFont, "Thesis Demo", 0.5f, 0.2f);
			meshfont[16] = Mesh.TextFromFont(device, TextFont, "Code: Ixnevex", 0.5f, 0.2f);
			meshfont[17] = Mesh.TextFromFont(device, TextFont, "Music: Astral Projection", 0.5f, 0.2f);
			meshfont[18] = Mesh.TextFromFont(device, TextFont, ".NET C#", 0.5f, 0.2f);
			meshfont[19] = Mesh.TextFromFont(device, TextFont, "DirectX", 0.5f, 0.2f);
			meshfont[20] = Mesh.TextFromFont(device, TextFont, "Function 2006", 0.5f, 0.2f);
			meshfont[21] = Mesh.TextFromFont(device, TextFont, "Budapest", 0.5f, 0.2f);
			meshfont[22] = Mesh.TextFromFont(device, TextFont, "Hungary", 0.5f, 0.2f);
			meshfont[23] = Mesh.TextFromFont(device, TextFont, "2006.10.07", 0.5f, 0.2f);
			meshfont[24] = Mesh.TextFromFont(device, TextFont, "Greetings to all", 0.5f, 0.2f);
			meshfont[25] = Mesh.TextFromFont(device, TextFont, "DemoScene Member", 0.5f, 0.2f);
		} // LoadMeshFonts()

		private void LoadFonts()
		{
            // Overlay font used only by ShowFPS.
            font[0] = new Microsoft.DirectX.Direct3D.Font(device, 24, 0, FontWeight.Regular, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.DefaultPitch, "Arial");
		} // LoadFonts ()

		private void LoadMaterials()
		{
			material[1].Diffuse = Color.White;
			material[1].Ambient = Color.White;
			material[1].Specular = Color.White;

			// Alphas: material[2] 255, material[3] 128, material[4] 100, material[5] 60. Script
			// later rewrites the alpha of material[2], material[4] and material[5].
			material[2].Diffuse = Color.FromArgb(255, 240, 240, 240);
			material[2].Ambient = Color.FromArgb(255, 240, 240, 240);
			material[3].Diffuse = Color.FromArgb(128, 240, 240, 240);
			material[3].Ambient = Color.FromArgb(128, 240, 240, 240);
			material[4].Diffuse = Color.FromArgb(100, 240, 240, 240);
			material[5].Diffuse = Color.FromArgb(60, 240, 240, 240);
			
			material[6].Diffuse = Color.White;
			material[6].Ambient = Color.White;
			// The emissive white keeps the glow box at full brightness whatever the lights are
			// doing.
			material[6].Emissive = Color.White;
		} // LoadMaterials()

		/// <summary>
		/// The first file that fails ends the loading with no message. Every later slot stays null,
		/// and draws that use those slots come out untextured.
		/// </summary>
		private void LoadTextures()
		{
			try
			{
				texture[0] = null;

				texture[1] = TextureLoader.FromFile(device, "Textures/kep1.jpg");
				texture[2] = TextureLoader.FromFile(device, "Textures/kep2.jpg");
				texture[3] = TextureLoader.FromFile(device, "Textures/text1.jpg");
				texture[4] = TextureLoader.FromFile(device, "Textures/Unix.jpg");
				texture[5] = TextureLoader.FromFile(device, "Textures/Bsd.jpg");
				texture[6] = TextureLoader.FromFile(device, "Textures/earth.bmp");
				texture[7] = TextureLoader.FromFile(device, "Textures/lightmap.jpg");
				texture[8] = TextureLoader.FromFile(device, "Textures/also.jpg");
				texture[9] = TextureLoader.FromFile(device, "Textures/felso.jpg");
				texture[10] = TextureLoader.FromFile(device, "Textures/kozepso.jpg");
				texture[11] = TextureLoader.FromFile(device, "Textures/water1.jpg");
				texture[12] = TextureLoader.FromFile(device, "Textures/water2.jpg");
				texture[13] = TextureLoader.FromFile(device, "Textures/water3.jpg");
				texture[14] = TextureLoader.FromFile(device, "Textures/water4.jpg");
			}
			catch
			{
			}
		} // LoadTextures()

		private void LoadEffects()
		{

		} // LoadEffects()

		/// <summary>
		/// Position and Direction are both set from one vector. Direct3D ignores position for
		/// directional lights and direction for point lights, so one vector serves both kinds.
		/// Range matters only for point lights. No light is enabled here.
		/// </summary>
		private void Light(int Index, LightType Type, Vector3 PosDir, float Range, Color COLOR)
		{
			device.Lights[Index].Type = Type;
			device.Lights[Index].Diffuse = COLOR;
			device.Lights[Index].Position = PosDir;
			device.Lights[Index].Direction = PosDir;
			device.Lights[Index].Range = Range;
		} // Light()

		private void LoadLights()
		{
			// Slots 0 to 3 are coloured directional lights along ±X and ±Y. Slots 4 and 5 are
			// point lights placed either side of the title; Script overwrites their Z from
			// TextZoom. Slot 6 is the orbiting white light.
			LightPos[0] = new Vector3(1, 0, 0);
			LightPos[1] = new Vector3(-1, 0, 0);
			LightPos[2] = new Vector3(0, 1, 0);
			LightPos[3] = new Vector3(0, -1, 0);
			LightPos[4] = new Vector3(1, 0.8f, -5);
			LightPos[5] = new Vector3(-1, 0.8f, -5);
			LightPos[6] = new Vector3(0, 0, 0);
			LightPos[7] = new Vector3(0, 0, 0);

			Light(0, LightType.Directional, LightPos[0], 10, Color.Red);
			Light(1, LightType.Directional, LightPos[1], 10, Color.Blue);
			Light(2, LightType.Directional, LightPos[2], 10, Color.Green);
			Light(3, LightType.Directional, LightPos[3], 10, Color.Yellow);

			Light(4, LightType.Point, LightPos[4], 2.5f, Color.Blue);
			Light(5, LightType.Point, LightPos[5], 2.5f, Color.Red);

			Light(6, LightType.Point, LightPos[6], 10, Color.White);
		} // LoadLights

		private void LoadMusic()
		{
			try
			{
				DemoMusic = new Audio( "Music/Mahadeva.mp3" );
				DemoMusic.Play();
			}
			catch
			{
			}
		} // LoadMusic()

		/// <summary>
		/// Index 1 and index 2 pick up the S1 and S2 pulses. The matrices apply left to right: the
		/// offset is applied in the cube's own frame, then rotated, then scaled, then moved to the
		/// orbit point at z -5.5. Because scaling comes after the offset, the offset shrinks too.
		/// For example, offset 1.35 at scale 0.5 sits 0.675 from the orbit point.
		/// </summary>
		private void Object_Cube(int Index, int TextureIndex, float Scale, float Trans_X, float Trans_Y, float Trans_Z)
		{
			float SScale = Scale;
			if (Index == 1) SScale = S1 * Scale;
			if (Index == 2) SScale = S2 * Scale;

			device.Transform.World =
				Matrix.Translation(Trans_X, Trans_Y, Trans_Z) *
				Matrix.RotationYawPitchRoll(Yaw[Index], Pitch[Index], Roll[Index]) *
				Matrix.Scaling(SScale, SScale, SScale) *
				Matrix.Translation(Orbit[Index].X, Orbit[Index].Y, -5.5f);

			device.SetTexture(0, texture[TextureIndex]);
			Cube_Small.Draw();
		} // Object_Cube()

		/// <summary>
		/// Same transform as Object_Cube, but it draws the alpha-blended cube.
		/// </summary>
		private void Object_CubeAlpha(int Index, int TextureIndex, float Scale, float Trans_X, float Trans_Y, float Trans_Z)
		{
			float SScale = Scale;
			if (Index == 1) SScale = S1 * Scale;
			if (Index == 2) SScale = S2 * Scale;

			device.Transform.World =
				Matrix.Translation(Trans_X, Trans_Y, Trans_Z) *
				Matrix.RotationYawPitchRoll(Yaw[Index], Pitch[Index], Roll[Index]) *
				Matrix.Scaling(SScale, SScale, SScale) *
				Matrix.Translation(Orbit[Index].X, Orbit[Index].Y, -5.5f);

			device.SetTexture(0, texture[TextureIndex]);
			Cube_Alpha.Draw();
		} // Object_CubeAlpha

		/// <summary>
		/// Six cubes on the ± axes of the rotating frame. With Translation 0, all six coincide at
		/// the orbit point.
		/// </summary>
		private void Object_CubeStep(int Index, int TextureIndex, float Scale, float Translation)
		{
			Object_Cube(Index, TextureIndex, Scale, -Translation, 0, 0);
			Object_Cube(Index, TextureIndex, Scale, Translation, 0, 0);
			Object_Cube(Index, TextureIndex, Scale, 0, -Translation, 0);
			Object_Cube(Index, TextureIndex, Scale, 0, Translation, 0);
			Object_Cube(Index, TextureIndex, Scale, 0, 0, -Translation);
			Object_Cube(Index, TextureIndex, Scale, 0, 0, Translation);
		} // Object_CubeStep()

		/// <summary>
		/// Eight cubes on the corners of a cube of half-size Translation.
		/// </summary>
		private void Object_CubeStar(int Index, int TextureIndex, float Scale, float Translation)
		{
			Object_Cube(Index, TextureIndex, Scale, -Translation, -Translation, -Translation);
			Object_Cube(Index, TextureIndex, Scale, -Translation, -Translation, Translation);
			Object_Cube(Index, TextureIndex, Scale, -Translation, Translation, -Translation);
			Object_Cube(Index, TextureIndex, Scale, -Translation, Translation, Translation);
			Object_Cube(Index, TextureIndex, Scale, Translation, -Translation, -Translation);
			Object_Cube(Index, TextureIndex, Scale, Translation, -Translation, Translation);
			Object_Cube(Index, TextureIndex, Scale, Translation, Translation, -Translation);
			Object_Cube(Index, TextureIndex, Scale, Translation, Translation, Translation);
		} // Object_CubeStar()

		/// <summary>
		/// Rotates the mesh in place, scales it, moves it by the offset, then applies the same
		/// rotation again. The offset therefore turns around the world origin along with the
		/// central cube's angles.
		/// </summary>
		private void Sphere(float Scale, float Trans_X, float Trans_Y, float Trans_Z)
		{
			device.Transform.World =
				Matrix.RotationYawPitchRoll(Yaw[0], Pitch[0], Roll[0]) *
				Matrix.Scaling(Scale, Scale, Scale) *
				Matrix.Translation(Trans_X, Trans_Y, Trans_Z) *
				Matrix.RotationYawPitchRoll(Yaw[0], Pitch[0], Roll[0]);
			
			mesh[0].DrawSubset(0);
		} // Sphere()

		private void Sphere_Low(float Scale, float Trans_X, float Trans_Y, float Trans_Z)
		{
			// The low mesh is scaled up by 2.8 before the same transform as Sphere.
			Scale *= 2.8f;

			device.Transform.World =
				Matrix.RotationYawPitchRoll(Yaw[0], Pitch[0], Roll[0]) *
				Matrix.Scaling(Scale, Scale, Scale) *
				Matrix.Translation(Trans_X, Trans_Y, Trans_Z) *
				Matrix.RotationYawPitchRoll(Yaw[0], Pitch[0], Roll[0]);

			mesh[1].DrawSubset(0);
		} // Sphere_Low()

		/// <summary>
		/// Six spheres at ±Translation on each axis. The offset is not scaled, because translation
		/// comes after scaling in Sphere.
		/// </summary>
		private void Object_SphereInner(float Scale, float Translation)
		{
			Sphere(Scale, 0, 0, -Translation);
			Sphere(Scale, 0, 0, Translation);
			Sphere(Scale, 0, -Translation, 0);
			Sphere(Scale, 0, Translation, 0);
			Sphere(Scale, -Translation, 0, 0);
			Sphere(Scale, Translation, 0, 0);
		} // Object_SphereInner()

		private void Object_SphereOuter(float Scale, float Translation, float Trans_X, float Trans_Y, float Trans_Z)
		{
			// HIGH_POLYGON_COUNT picks which mesh the six outer spheres use.
			if (Interface.HIGH_POLYGON_COUNT)
			{
				Sphere(Scale, Trans_X - Translation, Trans_Y, Trans_Z);
				Sphere(Scale, Trans_X + Translation, Trans_Y, Trans_Z);
				Sphere(Scale, Trans_X, Trans_Y + Translation, Trans_Z);
				Sphere(Scale, Trans_X, Trans_Y - Translation, Trans_Z);
				Sphere(Scale, Trans_X, Trans_Y, Trans_Z + Translation);
				Sphere(Scale, Trans_X, Trans_Y, Trans_Z - Translation);
			}
			else
			{
				Sphere_Low(Scale, Trans_X - Translation, Trans_Y, Trans_Z);
				Sphere_Low(Scale, Trans_X + Translation, Trans_Y, Trans_Z);
				Sphere_Low(Scale, Trans_X, Trans_Y + Translation, Trans_Z);
				Sphere_Low(Scale, Trans_X, Trans_Y - Translation, Trans_Z);
				Sphere_Low(Scale, Trans_X, Trans_Y, Trans_Z + Translation);
				Sphere_Low(Scale, Trans_X, Trans_Y, Trans_Z - Translation);
			}
		} // Object_SphereOuter()

		private void Text_Presents()
		{
			// Letters move only while this method is called, which happens while
			// Text_PresentsEnabled is set. Each letter stops at the first depth at or below -4.
			for( int i = 0; i < 8; i++ )
				if( depth[i] > -4)
					depth[i] -= 7.2f * (float)ElapsedTime;
			
			// Yaw is depth − 15, so each letter spins as it approaches and faces forward at z 15.
			// Letters sit 0.4 apart in x, starting at -1.6.
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[0] - 15, 0, 0) * Matrix.Translation(-1.6f, -1, depth[0]);
			meshfont[1].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[1] - 15, 0, 0) * Matrix.Translation(-1.2f, -1, depth[1]);
			meshfont[2].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[2] - 15, 0, 0) * Matrix.Translation(-0.8f, -1, depth[2]);
			meshfont[3].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[3] - 15, 0, 0) * Matrix.Translation(-0.4f, -1, depth[3]);
			meshfont[4].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[4] - 15, 0, 0) * Matrix.Translation(0, -1, depth[4]);
			meshfont[3].DrawSubset(0); // "e"
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[5] - 15, 0, 0) * Matrix.Translation(0.4f, -1, depth[5]);
			meshfont[5].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[6] - 15, 0, 0) * Matrix.Translation(0.8f, -1, depth[6]);
			meshfont[6].DrawSubset(0);
			device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.RotationYawPitchRoll(depth[7] - 15, 0, 0) * Matrix.Translation(1.2f, -1, depth[7]);
			meshfont[4].DrawSubset(0); // "s"
		} // Text_Presents

		private void TimeStep()
		{
			// Time is measured from the real clock even when the step is fixed.
			Time = (Environment.TickCount - StartTime) / 1000.0;
			
			if( !Interface.DISCREET_TIME )
				ElapsedTime = Time - LastTime;

			// FPSTime always accumulates the real delta, so the FPS figure stays correct under
			// DISCREET_TIME.
			FPSTime += Time - LastTime;
			LastTime = Time;

			RoundTime += ElapsedTime;
			// The wrap resets to 0 rather than subtracting 2π, so a circle lasts about 6.28 s. The
			// second phase wraps after about 25.1 s.
			if (RoundTime >= 2 * Math.PI) RoundTime = 0;
			RoundTime2 += ElapsedTime;
			if (RoundTime2 >= 8 * Math.PI) RoundTime2 = 0;

			if( PitchEnabled ) Pitch[0] += (float)(0.73 * ElapsedTime);
			if( YawEnabled ) Yaw[0] += (float)(0.54 * ElapsedTime);
			if( RollEnabled ) Roll[0] += (float)(0.92 * ElapsedTime);
			
			Pitch[1] += (float)(2.19 * ElapsedTime);
			Yaw[1] += (float)(1.08 * ElapsedTime);
			Roll[1] += (float)(0.92 * ElapsedTime);
			
			Pitch[2] += (float)(1.46 * ElapsedTime);
			Yaw[2] += (float)(1.62 * ElapsedTime);
			// Cube 2 shares cube 1's roll.
			Roll[2] = Roll[1];

			AlphaCube_TextureScale += AlphaCube_TextureScale_Dir * (float)ElapsedTime;
			// The scale bounces between 0.1 and 1 at 0.5 per second. Each edge is crossed by at
			// most one step before the direction flips.
			if( AlphaCube_TextureScale >= 1 ) AlphaCube_TextureScale_Dir = -0.5f;
			if( AlphaCube_TextureScale <= 0.1f ) AlphaCube_TextureScale_Dir = 0.5f;

			BackScroll_TextureScale += BackScroll_TextureScale_Dir * (float)ElapsedTime;
			if( BackScroll_TextureScale >= 15 ) BackScroll_TextureScale_Dir = -1.0f;
			if( BackScroll_TextureScale <= 4) BackScroll_TextureScale_Dir = 1.0f;

			if ( OrbitEnabled )
			{
				// The two small cubes circle at radius 1.6, half a turn (π) apart.
				Orbit[1].X = (float)(1.6 * Math.Cos(RoundTime));
				Orbit[1].Y = (float)(1.6 * Math.Sin(RoundTime));
				Orbit[2].X = (float)(1.6 * Math.Cos(RoundTime + Math.PI));
				Orbit[2].Y = (float)(1.6 * Math.Sin(RoundTime + Math.PI));
			}

			CameraPos.X = (float)(Math.Sin(RoundTime) / 2.5);
			CameraPos.Y = (float)(Math.Cos(RoundTime) / 2.5);
			
			if( PointLightEnabled )
			{
				// Light 6 follows a looping path inside a ±3 box. Its position is written to the
				// device, and the light is re-enabled, every frame while the flag is set.
				LightPos[6].X = (float)(3 * Math.Cos(RoundTime2 * 2.5) * Math.Cos(RoundTime2));
				LightPos[6].Z = (float)(3 * Math.Sin(RoundTime2 * 1.5));
				LightPos[6].Y = (float)(3 * Math.Sin(RoundTime2 * 2));
				device.Lights[6].Position = LightPos[6];
				device.Lights[6].Enabled = true;
			}
		} // TimeStep()

		/// <summary>
		/// Every block checks absolute Time on every frame, so windows may overlap and fire
		/// repeatedly. Most use "add rate × step until a limit", which keeps them independent of
		/// frame rate. Very short windows, such as 123–123.5 s, depend on at least one frame
		/// landing inside them.
		/// </summary>
		private void Script()
		{
			if (Time >= 0.0d && Time < 6.0d && color < 240 )
			{
				// At 60 per second, the ambient level reaches 240 after 4 s.
				color += ElapsedTime * 60;
				if (color > 240) color = 240;
				device.RenderState.Ambient = Color.FromArgb((int)color, (int)color, (int)color);
			}

			if (Time >= 0 && Time < 8)
			{
				Text_PelririxEnabled = true;

				// Lights 4 and 5 stay one unit behind TextZoom, so they travel with the title.
				LightPos[4].Z = TextZoom - 1;
				device.Lights[4].Position = LightPos[4];
				device.Lights[4].Enabled = true;
				LightPos[5].Z = TextZoom - 1;
				device.Lights[5].Position = LightPos[5];
				device.Lights[5].Enabled = true;

				// Each alpha stops at the first value past its limit. TextAlpha1 reaches 100 after
				// about 6.7 s at 15 per second.
				if (TextAlpha1 < 100) TextAlpha1 += 15 * (float)ElapsedTime;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240);

				if (TextAlpha2 < 60) TextAlpha2 += 9 * (float)ElapsedTime;
				material[5].Diffuse = Color.FromArgb((int)TextAlpha2, 240, 240, 240);
			}

			if ((Time >= 4 && Time < 8))
			{
				if (TextZoom > -4) TextZoom -= 8 * (float)ElapsedTime;
				Text_PresentsEnabled = true;
			}

			// Musica
			if (Time >= 14.0d && Time <= 111.75 ||
				Time >= 139.2 && Time < 209.0d ||
				Time > 236.8)
			{
				// One beat lasts 0.86 s. In the first 0.1075 s, S1 grows at 5 per second to about
				// 1.54, then shrinks back, and is snapped to 1 from 0.215 s. S2 does the same
				// starting at 0.43 s. Outside these windows, S1 and S2 keep whatever value they
				// last had.
				if (STime >= 0.860) STime = 0;
				STime += ElapsedTime;
				if (STime < 0.1075) S1 += (float)ElapsedTime * 5;
				if (STime >= 0.1075 && STime < 0.215) S1 -= (float)ElapsedTime * 5;
				if (STime >= 0.215) S1 = 1;
				if (STime >= 0.430 && STime < 0.5375) S2 += (float)ElapsedTime * 5;
				if (STime >= 0.5375 && STime < 0.645) S2 -= (float)ElapsedTime * 5;
				if (STime >= 0.645) S2 = 1;
			}

			if (Time >= 18.0d && Time < 22.0d)
			{
                if( TextAlpha1 > 0 ) TextAlpha1 -= 40 * (float)ElapsedTime;
				// The clamps matter because Color.FromArgb throws when a component is below 0.
				if( TextAlpha1 < 0 ) TextAlpha1 = 0;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240);

                if( TextAlpha2 > 0 ) TextAlpha2 -= 25 * (float)ElapsedTime;
				if( TextAlpha2 < 0 ) TextAlpha2 = 0;
				material[5].Diffuse = Color.FromArgb((int)TextAlpha2, 240, 240, 240);
			}

			if (Time >= 22.0d && Time < 26.0d)
			{
				Text_PresentsEnabled = false;
				Text_PelririxEnabled = false;
				// Moves light 4 below the centre, and it stays enabled until 60 s.
				LightPos[4].Y = -1.2f;

				device.Lights[4].Position = LightPos[4];
				device.Lights[4].Enabled = true;
			}

			if (Time >= 23.0d && Time < 26.0d && CubeZoom > 0) // Centeret Zoom Out
			{
				CubeZoom -= 40 * (float)ElapsedTime;
				if (CubeZoom < 0) CubeZoom = 0;
			}

			if (Time >= 23.0d && Time < 28.0d)
			{
				// Shows the title pair, fading TextAlpha1 up to 120 at 40 per second.
				Text_DemoEnabled = true;
				if (TextAlpha1 < 120) TextAlpha1 += 40 * (float)ElapsedTime;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240); 
			}

			if( Time >= 30.0d && Time < 35.0d )
			{
				if (TextAlpha1 > 0) TextAlpha1 -= 40 * (float)ElapsedTime;
				if (TextAlpha1 < 0) TextAlpha1 = 0;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240);
			}
			if (Time >= 35.0d && Time < 40.0d)
			{
				Text_DemoEnabled = false;
			}

			if (Time >= 36.0d && Time < 40.0d)
			{
				Text_CodeEnabled = true;
				if (TextAlpha1 < 120) TextAlpha1 += 40 * (float)ElapsedTime;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240); 
			}
			if (Time >= 36.0d && Time < 38.0d)
			{
				Pls += (float)ElapsedTime * 5;
				// RoundTime × 100 % 10 varies from frame to frame across 0 to 10. As Pls rises
				// from 0 to 10 over two seconds, a growing share of frames is drawn in wireframe;
				// at Pls = 5 it is roughly half.
				if (RoundTime * 100 % 10 <= Pls)
					FILLMODE = FillMode.WireFrame;
				else
					FILLMODE = FillMode.Solid;
			}
			else if (Time >= 38.0d && Time < 48.0d)
			{
				// Pls is reset here so the 48–50 s block starts its ramp from 0.
				Pls = 0;
				FILLMODE = FillMode.WireFrame;
			}
			if ( Time >= 44.0d && Time < 48.0d )
			{
                if (TextAlpha1 > 0) TextAlpha1 -= 40 * (float)ElapsedTime;
				if (TextAlpha1 < 0) TextAlpha1 = 0;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240);
			}
			if (Time >= 48.0d && Time < 54.0d)
			{
				Text_CodeEnabled = false;
			}
			if (Time >= 48.0d && Time < 52.0d)
			{
				Text_MusicEnabled = true;
				if (TextAlpha1 < 120) TextAlpha1 += 40 * (float)ElapsedTime;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240); 
			}
			if (Time >= 48.0d && Time < 50.0d)
			{
				Pls += (float)ElapsedTime * 5;
				// The same flicker in reverse: as Pls grows, fewer frames stay in wireframe.
				if (RoundTime * 100 % 10 <= 10.0f - Pls)
					FILLMODE = FillMode.WireFrame;
				else
					FILLMODE = FillMode.Solid;
			}
			else if (Time >= 50.0d && Time < 52.0d)
			{
				FILLMODE = FillMode.Solid;
			}
			if ( Time >= 53.0d && Time < 58.0d )
			{
                if (TextAlpha1 > 0) TextAlpha1 -= 40 * (float)ElapsedTime;
				if (TextAlpha1 < 0) TextAlpha1 = 0;
				material[4].Diffuse = Color.FromArgb((int)TextAlpha1, 240, 240, 240);
			}
			if (Time >= 58.0d && Time < 64.0d)
			{
				Text_MusicEnabled = false;
			}
			if (Time >= 60.0d && Time < 70.0d)
			{
				device.Lights[4].Enabled = false;
				device.Lights[5].Enabled = false;
			}

			if (Time >= 56.0d && Time < 62.0d)
			{
				// The Up and Down windows for each morph use equal rates and equal lengths. For
				// example, centres go up at 0.8 × step for 6 s (56–62 s) and down for 6 s (74–80
				// s).
				Cube_Center.MorphCentersUp((float)(ElapsedTime * 0.8));
				
			}

			if (Time >= 74.0d && Time < 80.0d)
			{
				Cube_Center.MorphCentersDown((float)(ElapsedTime * 0.8));
				
			}

			// Reset is called on every frame between 80 and 82 s.
			if( Time >= 80.0d && Time < 82.0d )
				Cube_Center.Reset();

			if (Time >= 56.0d && Time < 64.0d)
			{
				Cube_Small.MorphCornersUp(0.050f * (float)ElapsedTime);
				Cube_Alpha.MorphCornersUp(0.0580f * (float)ElapsedTime);
			}

			if (Time >= 76.0d && Time < 84.0d)
			{
				Cube_Small.MorphCornersDown(0.050f * (float)ElapsedTime);
				Cube_Alpha.MorphCornersDown(0.0580f * (float)ElapsedTime);
			}

			if (Time >= 84.0d && Time < 90.0d)
			{
				Cube_Center.MorphCornersUp((float)(ElapsedTime * 0.35));
			}
			if (Time >= 98.0d && Time < 104.0d)
			{
				Cube_Center.MorphCornersDown((float)(ElapsedTime * 0.35));
			}
			if( Time >= 104.0d && Time < 106.0d )
				Cube_Center.Reset();

			if (Time >= 84.0d && Time < 92.0d)
			{
				Cube_Small.MorphCentersUp(0.20f * (float)ElapsedTime);
				Cube_Alpha.MorphCentersUp(0.2320f * (float)ElapsedTime);
			}

			if (Time >= 100.0d && Time < 108.0d)
			{
				Cube_Small.MorphCentersDown(0.20f * (float)ElapsedTime);
				Cube_Alpha.MorphCentersDown(0.2320f * (float)ElapsedTime);
			}

			if (Time >= 108.0d && Time < 110.0d)
			{
				CubeStarsEnabled = false;
				Cube_Center.MorphCentersUp((float)(ElapsedTime * 0.5));
				Cube_Center.MorphCornersUp((float)ElapsedTime);
			}


			if (Time >= 108.0d && Time < 112.0d)
			{
				// Each ring stops at the first value past its limit. For example, 1.35 at 0.375
				// per second takes 3.6 s, which fits inside the 4 s window.
				if (CubeStep1 <= 1.35f) CubeStep1 += (float)(0.375 * ElapsedTime);
				if (CubeStep2 <= 4.00f) CubeStep2 += (float)(1.200f * ElapsedTime);
				if (CubeStep3 <= 10.50f) CubeStep3 += (float)(3.000 * ElapsedTime);

				Cube_Small.MorphCentersUp(0.1f * (float)ElapsedTime);
				Cube_Alpha.MorphCentersUp(0.1160f * (float)ElapsedTime);
				Cube_Small.MorphCornersUp(0.050f * (float)ElapsedTime);
				Cube_Alpha.MorphCornersUp(0.0580f * (float)ElapsedTime);
			}


			if (Time >= 116.0d && Time < 120.0d)
			{
				// Each ring shrinks until it passes below 0. The step meshes stay drawn and
				// collapse back onto the orbit points.
				if (CubeStep1 >= 0) CubeStep1 -= (float)(0.375 * ElapsedTime);
				if (CubeStep2 >= 0) CubeStep2 -= (float)(1.200f * ElapsedTime);
				if (CubeStep3 >= 0) CubeStep3 -= (float)(3.000 * ElapsedTime);

				Cube_Small.MorphCentersDown(0.1f * (float)ElapsedTime);
				Cube_Alpha.MorphCentersDown(0.1160f * (float)ElapsedTime);
				Cube_Small.MorphCornersDown(0.050f * (float)ElapsedTime);
				Cube_Alpha.MorphCornersDown(0.0580f * (float)ElapsedTime);
			}
			if (Time >= 118.0d && Time < 120.0d)
			{
				Cube_Center.MorphCentersDown((float)(ElapsedTime * 0.5));
				Cube_Center.MorphCornersDown((float)ElapsedTime);
			}
			if( Time >= 120.0d && Time < 120.5 )
				Cube_Center.Reset();

			if (Time >= 123.0d && Time < 123.5)
			{
				// Render grows the inner sphere offset from here at 0.1 per second, going from 0.4
				// to 2.1 in about 17 s.
				SphereInnerEnabled = true;
			}
			if (Time >= 140.0d && Time < 140.5)
			{
				SphereOuterEnabled = true;
			}
			

			if (Time >= 154.0d && Time < 160.0 && color > 0)
			{
				// At 80 per second, the ambient goes from 240 to 0 in 3 s.
				color -= ElapsedTime * 80;
				if (color < 0) color = 0;
				device.RenderState.Ambient = Color.FromArgb((int)color, (int)color, (int)color);
			}
			if( Time >= 156.5 && Time < 180 )
			{
				device.Lights[0].Enabled = true;
				device.Lights[1].Enabled = true;
				device.Lights[2].Enabled = true;
				device.Lights[3].Enabled = true;
			}
			// From 180 s, the four directional lights take turns alone, five seconds each.
			if( Time >= 180 && Time < 185 )
			{
				device.Lights[0].Enabled = true;
				device.Lights[1].Enabled = false;
				device.Lights[2].Enabled = false;
				device.Lights[3].Enabled = false;
			}
			if (Time >= 185 && Time < 190)
			{
				device.Lights[0].Enabled = false;
				device.Lights[1].Enabled = false;
				device.Lights[2].Enabled = true;
				device.Lights[3].Enabled = false;
			}
			if (Time >= 190 && Time < 195)
			{
				device.Lights[0].Enabled = false;
				device.Lights[1].Enabled = true;
				device.Lights[2].Enabled = false;
				device.Lights[3].Enabled = false;
			}
			if (Time >= 195 && Time < 200)
			{
				device.Lights[0].Enabled = false;
				device.Lights[1].Enabled = false;
				device.Lights[2].Enabled = false;
				device.Lights[3].Enabled = true;
			}

			if (Time >= 200.0d && Time < 210.0d)
			{
				device.Lights[3].Enabled = false;
				// PointLightEnabled also makes TimeStep move the light and Render draw its glow
				// box.
				device.Lights[6].Enabled = true;
				PointLightEnabled = true;
			}

			if (Time >= 224.0d && Time < 230.0d && color < 240)
			{
				color += ElapsedTime * 40;
				device.RenderState.Ambient = Color.FromArgb((int)color, (int)color, (int)color);
			}
			if (Time >= 227.9 && Time < 240.0d) // (compensating delay for loading light)
			{
				device.Lights[6].Enabled = false;
				PointLightEnabled = false;	
			}
			
			if (Time >= 230.0d && Time < 236.0)
			{
				// The spheres pull in while material[2] alpha falls 45 per second to a floor of
				// 10, which takes about 5.4 s from 255.
				if (SphereTransInner > 0) SphereTransInner -= 0.50f * (float)ElapsedTime;
				if (SphereTransOuter > 0) SphereTransOuter -= 0.20f * (float)ElapsedTime;
				Alpha -= ElapsedTime * 45;
				if (Alpha < 10) Alpha = 10;

				material[2].Diffuse = Color.FromArgb((int)Alpha, 240, 240, 240);
				material[2].Ambient = Color.FromArgb((int)Alpha, 240, 240, 240);
			}

			if (Time >= 236.0d && Time < 238.0d)
			{
				SphereInnerEnabled = false;
				SphereOuterEnabled = false;
			}

			// TimeStep runs first and sets RoundTime to exactly 0 on the frame it wraps, so this
			// test catches that frame. The orbit then freezes where that frame put it: cube 1 at
			// (1.6, 0) and cube 2 at (-1.6, 0).
			if (Time >= 240.0d && RoundTime < 0.001) OrbitEnabled = false;
			if (Time >= 240.0d && !OrbitEnabled && Time < 260.0d)
			{
				// The angles only grow. A remainder of at most 0.1 means the rotation is just past
				// a whole turn, and at 0.73 rad/s a frame moves far less than 0.1.
				if( Pitch[0] % (float)(2 * Math.PI) <= 0.1f) PitchEnabled = false;
				if( Roll[0] % (float)(2 * Math.PI) <= 0.1f) RollEnabled = false;
			}
			if (Time >= 250.0 && !OrbitEnabled && ScaleY < 3 && Time < 260.0d)
			{
				ScaleY += (float)ElapsedTime;
			}
			if (Time >= 255.0 && Time < 260.0d)
			{
				// Once YawEnabled is false, Render draws the three twisting cubes in place of the
				// central cube.
				if ( Yaw[0] % (float)(2 * Math.PI) <= 0.1f ) YawEnabled = false;
			}

			if (Time >= 272 && Time < 290.0d)
			{
				// The credits rise one unit per second for 18 s, so TextScroll goes from -5 to
				// about 13.
				TextScroll += (float)ElapsedTime;
				TextScrollEnabled = true;
			}
			if( Time >= 280 && Time < 290.0d )
			{
				if (color > 0) color -= ElapsedTime * 40;
				if (color < 0) color = 0;
				device.RenderState.Ambient = Color.FromArgb((int)color, (int)color, (int)color);

				// Volume is in hundredths of a decibel. It drops 200 per second from 280 s until it
				// passes -8000.
				if( DemoMusic != null && DemoMusic.Volume >= -8000)
					DemoMusic.Volume = (int)(-200 * (Time - 280));
			}
			if( Time >= 290.0d )
			{
				// Stops playback before ending the loop and asking the application to exit.
				if( DemoMusic != null )
					DemoMusic.Stop();
				RENDER = false;
				Application.Exit();
			}
				
		} // Script()

		/// <summary>
		/// FPS is frames counted over a span of at least one second. For example, 75 frames in 1.02
		/// s gives about 73.5. FRAME and FPSTime reset together.
		/// </summary>
		private void ShowFPS()
		{
			FRAME++;
			FRAMES++;
			if (FPSTime >= 1.0)
			{
				FPS = (float)(FRAME / FPSTime);
				FRAME = 0;
				FPSTime = 0;
			}

			font[0].DrawText(null, Convert.ToString(Time) + " sec", 20, 20, Color.WhiteSmoke);
			font[0].DrawText(null, Convert.ToString(FRAMES) + " frames", 20, 50, Color.WhiteSmoke);
			font[0].DrawText(null, Convert.ToString(FPS) + " fps", 20, 80, Color.WhiteSmoke);
		} // ShowFPS()

		void Render()
		{
			// TimeStep and Script run before any drawing, so the whole frame sees the same values.
			TimeStep();
			Script();

			device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, BackGroundColor, 1.0f, 0);
			device.BeginScene();

			// The camera vector is used directly as the view translation, which pushes the world
			// 10 units away. Text at z -4 ends up 6 units ahead, clear of the near plane at 1.
			device.Transform.View = Matrix.Translation(CameraPos.X, CameraPos.Y, CameraPos.Z);
			
			// --- Background
			device.Material = material[1];
			// Dividing by RoundTime + 1 avoids a divide by zero when RoundTime wraps to 0.
			device.Transform.World =
				Matrix.RotationYawPitchRoll(0, 0, Yaw[1] / ((float)RoundTime + 1)) *
				Matrix.Translation(0, 0, 20);

			device.SetTexture(0, texture[3]);
			device.RenderState.FillMode = FillMode.Solid;
			BackGround.Draw();

			device.RenderState.FillMode = FILLMODE;

			if (YawEnabled)
			{
				device.Transform.World =
					Matrix.Scaling(1, ScaleY, 1) *
					Matrix.RotationYawPitchRoll(Yaw[0], Pitch[0], Roll[0]) *
					Matrix.Translation(0, 0, CubeZoom);

				// The central cube switches texture from 48.1 s on.
				if (Time >= 48.1 )
					device.SetTexture(0, texture[1]);
				else
					device.SetTexture(0, texture[2]);

				Cube_Center.Draw();
			}
			else
			{
				// With a TwistDir of ±0.001, the twist moves at 0.1 rad/s, so a full swing from
				// -π/6 to π/6 takes about 10.5 s.
				Twist += TwistDir * ElapsedTime * 100;
				if (Twist > Math.PI / 6.0) TwistDir = -0.001;
				if (Twist < -Math.PI / 6.0) TwistDir = 0.001;

				device.SetTexture(0, texture[8]);
				// The three twisting cubes are stacked at y -2, 0 and 2, each with its own
				// texture.
				device.Transform.World = Matrix.Translation(0, -2, 0);
				
				Cube_Twist1.TwistY( Twist, 0);
				Cube_Twist1.Draw();
				
				device.SetTexture(0, texture[10]);
				device.Transform.World = Matrix.Translation(0, 0, 0);
				Cube_Twist2.TwistY( Twist, 4 );
				Cube_Twist2.Draw();
			
				device.SetTexture(0, texture[9]);
				device.Transform.World = Matrix.Translation(0, 2, 0);
				Cube_Twist3.TwistY( Twist, 8);
				Cube_Twist3.Draw();				
			}

			// The two small cubes sit at their orbit points with textures 4 and 5, pulsing with S1
			// and S2.
			Object_Cube(1, 4, 0.75f, 0, 0, 0);
			Object_Cube(2, 5, 0.75f, 0, 0, 0);

			device.Material = material[2];

			if (SphereInnerEnabled)
			{
				// The offsets grow here in Render, not in Script, each stopping at the first value
				// past its limit. The outer groups centre on the inner sphere positions.
				if (SphereTransInner < 2.1f) SphereTransInner += 0.10f * (float)ElapsedTime;
				device.SetTexture(0, texture[6]);
				Object_SphereInner(0.5f, SphereTransInner);
			}
			if (SphereOuterEnabled)
			{
				if (SphereTransOuter < 0.8f) SphereTransOuter += 0.10f * (float)ElapsedTime;
				device.SetTexture(0, texture[6]);

				Object_SphereOuter(0.2f, SphereTransOuter, SphereTransInner, 0, 0);
				Object_SphereOuter(0.2f, SphereTransOuter, -SphereTransInner, 0, 0);
				Object_SphereOuter(0.2f, SphereTransOuter, 0, SphereTransInner, 0);
				Object_SphereOuter(0.2f, SphereTransOuter, 0, -SphereTransInner, 0);
				Object_SphereOuter(0.2f, SphereTransOuter, 0, 0, SphereTransInner);
				Object_SphereOuter(0.2f, SphereTransOuter, 0, 0, -SphereTransInner);
			}

			// The scroll planes use the half-alpha material and share one texture scale.
			// TextureScale is applied after Draw, so the new scale shows from the next frame.
			device.Material = material[3];
			device.Transform.World =
				Matrix.RotationYawPitchRoll(0, 0, Yaw[0]/5) *
				Matrix.Translation(0, 0, 18);

			device.SetTexture(0, texture[11]);
			device.RenderState.FillMode = FillMode.Solid;
			BackScroll_1.Draw();
			BackScroll_1.TextureScale(BackScroll_TextureScale);

			device.Transform.World =
				Matrix.RotationYawPitchRoll(0, 0, Yaw[1]/4) *
				Matrix.Translation(0, 0, 17);

			device.SetTexture(0, texture[13]);
			BackScroll_2.Draw();
			device.RenderState.FillMode = FILLMODE;
			BackScroll_2.TextureScale(BackScroll_TextureScale);

			// The alpha cubes share the orbit, rotation and pulse of the small cubes at a slightly
			// smaller scale.
			Object_CubeAlpha(1, 11, 0.676f, 0, 0, 0);
			Object_CubeAlpha(2, 12, 0.676f, 0, 0, 0);
			Cube_Alpha.TextureScale(AlphaCube_TextureScale);

			// The rings are always drawn. Before 108 s their offsets are 0, so they sit on the
			// orbit points.
			Object_CubeStep(1, 4, 0.5f, CubeStep1);
			Object_CubeStep(1, 4, 0.3f, CubeStep2);
			Object_CubeStep(1, 4, 0.15f, CubeStep3);

			Object_CubeStep(2, 5, 0.5f, CubeStep1);
			Object_CubeStep(2, 5, 0.3f, CubeStep2);
			Object_CubeStep(2, 5, 0.15f, CubeStep3);

			if (CubeStarsEnabled)
			{
				Object_CubeStar(1, 4, 0.4f, CubeStar1);
				Object_CubeStar(1, 4, 0.25f, CubeStar2);
				Object_CubeStar(1, 4, 0.12f, CubeStar3);

				Object_CubeStar(2, 5, 0.4f, CubeStar1);
				Object_CubeStar(2, 5, 0.25f, CubeStar2);
				Object_CubeStar(2, 5, 0.12f, CubeStar3);
			}

			device.Material = material[4];
			// The text draws untextured, because slot 0 is null.
			device.SetTexture(0, texture[0]);
			
			if (Text_PelririxEnabled)
			{
				// The title is drawn three times, 0.04 apart in x, and the outer two copies use
				// the fainter material[5]. The device keeps material[5] afterwards, so
				// Text_Presents, drawn next, uses it whenever both flags are on.
				device.Transform.World = Matrix.Scaling(1.4f, 1.8f, 1) * Matrix.Translation(-2.86f, 0.5f, TextZoom);
				meshfont[0].DrawSubset(0);
				device.Material = material[5];
				device.Transform.World = Matrix.Scaling(1.4f, 1.8f, 1) * Matrix.Translation(-2.82f, 0.5f, TextZoom);
				meshfont[0].DrawSubset(0);
				device.Transform.World = Matrix.Scaling(1.4f, 1.8f, 1) * Matrix.Translation(-2.90f, 0.5f, TextZoom);
				meshfont[0].DrawSubset(0);
			}
	
			if( Text_PresentsEnabled ) Text_Presents();

			if( Text_DemoEnabled )
			{
                device.Transform.World = Matrix.Translation(-2.8f, 1.4f, -4);
				meshfont[7].DrawSubset(0); // Thesis
                device.Transform.World = Matrix.Translation(0.2f, -1.8f, -4);
				meshfont[8].DrawSubset(0); // Demo
			}

			if (Text_CodeEnabled)
			{
				// Solid is forced for this text and then restored to the scripted mode.
				device.RenderState.FillMode = FillMode.Solid;
                device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 1) * Matrix.Translation(-2.8f, 1.5f, -4);
				meshfont[9].DrawSubset(0); // Code
                device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 1) * Matrix.Translation(-2.2f, 1, -4);
				meshfont[10].DrawSubset(0); // Ixnevex
				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 1) * Matrix.Translation(0.4f, -1.4f, -4);
				meshfont[11].DrawSubset(0); // .Net
				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 1) * Matrix.Translation(0.8f, -2, -4);
				meshfont[12].DrawSubset(0); // DirectX
				device.RenderState.FillMode = FILLMODE;
			}

			if (Text_MusicEnabled)
			{
				device.RenderState.FillMode = FillMode.Solid;
                device.Transform.World = Matrix.Scaling(0.4f, 0.4f, 1) * Matrix.Translation(-2.8f, 1.7f, -4);
				meshfont[13].DrawSubset(0); // Music by
                device.Transform.World = Matrix.Scaling(0.4f, 0.4f, 1) * Matrix.Translation(-0.850f, -1.85f, -4);
				meshfont[14].DrawSubset(0); // Astral P.
				device.RenderState.FillMode = FILLMODE;
			}

			// Full white for the credits, which sit 0.5 apart in y below TextScroll.
			device.Material = material[1];

			if (TextScrollEnabled)
			{
				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll, 2);
				meshfont[15].DrawSubset(0); // Thesis Demo

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 0.5f, 2);
				meshfont[16].DrawSubset(0); // Code : Ixnevex

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 1.0f, 2);
				meshfont[17].DrawSubset(0); // Music : Astral Projection

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 1.5f, 2);
				meshfont[18].DrawSubset(0); // .NET C#

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 2.0f, 2);
				meshfont[19].DrawSubset(0); // DirectX

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 2.5f, 2);
				meshfont[20].DrawSubset(0); // Function 2006

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 3.0f, 2);
				meshfont[21].DrawSubset(0); // Budapest

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 3.5f, 2);
				meshfont[22].DrawSubset(0); // Hungary

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 4.0f, 2);
				meshfont[23].DrawSubset(0); // 2006.10.07

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 4.5f, 2);
				meshfont[24].DrawSubset(0); // Greetings to all

				device.Transform.World = Matrix.Scaling(0.5f, 0.5f, 0.5f) * Matrix.Translation(-6, TextScroll - 5.0f, 2);
				meshfont[25].DrawSubset(0); // DemoScene Member
			}

			if (PointLightEnabled)
			{
				device.Material = material[6];
				device.SetTexture(0, texture[7]);
				// Draws the glow quad at light 6's position with the emissive material. Setting
				// DestinationBlend back to InvSourceColor first matters because the line after it
				// leaves InvSourceAlpha in place for everything drawn in later frames.
				device.Transform.World = Matrix.Translation(LightPos[6].X, LightPos[6].Y, LightPos[6].Z);
				device.RenderState.DestinationBlend = Blend.InvSourceColor;
				Box.Draw();
				device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
			}

			// The overlay is drawn inside the scene, on top of everything else.
			if (Interface.SHOW_FPS)
				ShowFPS();

			device.EndScene();

			// Any exception from Present is ignored, and the loop carries on with the next frame.
			try
			{
			    device.Present();
			}
			catch
			{
			}
		} // Render()
	} // Class Demo

} // Namespace Demo
