/*
 * Shows a startup dialog that lists what the default display adapter reports and offers rendering,
 * display and sound options in combo boxes and check boxes. Components builds and lays out the
 * controls and links two of them to the controls that depend on them. Pressing Start runs Detect,
 * which turns each control's text into the public static settings fields, and then constructs a
 * Demo. The static fields are the shared state: they hold defaults before the dialog opens and the
 * user's choices after Detect. The window hides while a fullscreen Demo runs and comes back
 * afterwards unless it has been disposed.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Demo.Properties;

namespace Demo
{

/// ******************************************************************* ///
///  Start of Class Declaration
/// ******************************************************************* ///

sealed class Interface : Include
{
//#################################################################################
//  Settings
//#################################################################################

	public static Format FORMAT                  = Format.X8R8G8B8;
	/// <summary>
	/// These public static settings start at defaults that preselect several combo boxes, and
	/// Detect overwrites them. WIDTH, HEIGHT and REFRESH have no initializer and stay 0 until
	/// Detect runs, and Detect never changes FORMAT.
	/// </summary>
	public static bool HARDWARE_VERTEX_PROCESSING    = true;
	public static DepthFormat DEPTH_FORMAT       = DepthFormat.D24X8;
	public static PresentInterval PRESENT_INTERVAL        = PresentInterval.One;
	public static bool FPU_PRESERVE              = true;
	public static MultiSampleType FSAA           = MultiSampleType.FourSamples;
	public static TextureFilter TEXTURE_FILTER   = TextureFilter.Anisotropic;
	public static int ANISOTROPY                 = 16;
	public static int MIP_LEVEL                  = 64;
	public static ShadeMode SHADE_MODE           = ShadeMode.Gouraud;
	public static bool HIGH_POLYGON_COUNT        = true;
	public static int WIDTH;
	public static int HEIGHT;
	public static int REFRESH;
	public static bool WINDOWED                  = false;
	public static bool DISCREET_TIME             = true;
	public static bool SOUND                     = true;
	public static bool SHOW_FPS                  = false;




	/// <summary>
	/// The default adapter's details and hardware capabilities are read once when the class
	/// initializes. They fill the informational combo boxes and limit the vertex processing and
	/// anisotropy choices.
	/// </summary>
	static AdapterInformation manager = Manager.Adapters.Default;
	static Caps caps = Manager.GetDeviceCaps( Manager.Adapters.Default.Adapter, DeviceType.Hardware);




//#################################################################################
//  GUI Components
//#################################################################################


	private static label[] InfoText     = new label[17];
	/// <summary>
	/// Indexes match the rows laid out in Components: Combo[i] sits beside InfoText[i], and Check
	/// holds the four option boxes by position.
	/// </summary>
	private static combobox[] Combo     = new combobox[17];
	private static checkbox[] Check     = new checkbox[4];




	/// ***************************************************************** ///
	///  Components
	/// ***************************************************************** ///

	void Components()
	{
		// Combo boxes 0 to 10 form a left column and 11 to 16 a right column, 40 pixels apart. For
		// example, Combo[5] is placed at y = 40 + 5*40 = 240 and its label at 244, four pixels
		// lower.
		for (int i=0; i<=10;i++) Combo[i]   = new combobox (120, 40+i*40, 220, 20);
		for (int i=11; i<=16;i++) Combo[i]  = new combobox (540, 40+(i-11)*40, 200, 20);

		InfoText[0] = new label ("Display Adapter",20,44);
		// Rows 0 to 3 each hold a single entry describing the adapter and are informational only;
		// Detect reads none of them.
		Combo[0].Items.Add(manager.Information.Description);

		InfoText[1] = new label ("Driver",20,84);
		Combo[1].Items.Add(manager.Information.DriverName + "  ["+ manager.Information.DriverVersion + "]");

		InfoText[2] = new label ("Pixel Shader",20,124);
		Combo[2].Items.Add(caps.PixelShaderVersion.ToString());

		InfoText[3] = new label ("Vertex Shader",20,164);
		Combo[3].Items.Add(caps.VertexShaderVersion.ToString());

		InfoText[4] = new label ("Resolution",20,204);
		Combo[4].Items.Add("Windows Default");
		Combo[4].Items.Add("800 x 600");
		Combo[4].Items.Add("1024 x 768");
		Combo[4].Items.Add("1280 x 1024");
		Combo[4].Items.Add("1600 x 1200");

		InfoText[5] = new label ("Refresh Rate",20,244);
		Combo[5].Items.Add("Windows Default");
		Combo[5].Items.Add("60 Hz");
		Combo[5].Items.Add("70 Hz");
		Combo[5].Items.Add("75 Hz");
		Combo[5].Items.Add("85 Hz");
		Combo[5].Items.Add("100 Hz");

		InfoText[6] = new label ("Format",20,284);
		Combo[6].Items.Add("X8R8G8B8");

		InfoText[7] = new label ("Vertex Processing",20,324);
		Combo[7].Items.Add("Software");
		// Hardware is offered, and preselected, only when the device reports hardware transform
		// and lighting; otherwise Software is the sole item.
		if (caps.DeviceCaps.SupportsHardwareTransformAndLight==true)
		{
			Combo[7].Items.Add("Hardware");
			Combo[7].Text = "Hardware";
		}
		else
		{
			Combo[7].Text = "Software";
		}

		InfoText[8] = new label ("Depth Format",20,364);
		Combo[8].Items.Add("D16");
		Combo[8].Items.Add("D24S8");
		Combo[8].Items.Add("D24X4S4");
		Combo[8].Items.Add("D24X8");
		Combo[8].Items.Add("D32");
		// Each enum default is preselected through ToString, which works because the item strings
		// are the enum member names.
		Combo[8].Text = DEPTH_FORMAT.ToString();

		InfoText[9] = new label ("Present Interval",20,404);
		Combo[9].Items.Add("Two");
		Combo[9].Items.Add("One");
		Combo[9].Items.Add("Immediate");
		Combo[9].Text = PRESENT_INTERVAL.ToString();
		// The handler is attached only after Text is set, so this initial assignment does not fire
		// it. Firing it here would touch Check[1], which is still null until the check boxes are
		// created further down.
		Combo[9].TextChanged += new EventHandler(Present_Interval_TextChanged);

		InfoText[10] = new label ("FPU Operation",20,444);
		Combo[10].Items.Add("32 bit");
		Combo[10].Items.Add("64 bit");
		if (FPU_PRESERVE) Combo[10].Text = "64 bit"; else Combo[10].Text = "32 bit";

		InfoText[11] = new label ("FSAA",440,44);
		Combo[11].Items.Add("None");
		Combo[11].Items.Add("TwoSamples");
		Combo[11].Items.Add("FourSamples");
		Combo[11].Text = FSAA.ToString();

		InfoText[12] = new label ("Texture Filter",440,84);
		Combo[12].Items.Add("Point");
		Combo[12].Items.Add("Linear");
		Combo[12].Items.Add("Anisotropic");
		Combo[12].Text = TEXTURE_FILTER.ToString();
		Combo[12].TextChanged += new EventHandler(Texture_Filter_TextChanged);

		InfoText[13] = new label ("Anisotropy",440,124);
		// Offers powers of two from 2 up to the device maximum, for example 2x, 4x, 8x and 16x for
		// a maximum of 16, and preselects the maximum. Detect recognizes only 2x to 16x, so any
		// other text leaves ANISOTROPY at its previous value.
		for (int i=2; i<=caps.MaxAnisotropy; i*=2) Combo[13].Items.Add (i.ToString()+"x");
		Combo[13].Text = caps.MaxAnisotropy.ToString() + "x";
		// Sets the starting enabled state by hand, because Texture_Filter_TextChanged was attached
		// after the initial Text and so never ran for it.
		if (TEXTURE_FILTER==TextureFilter.Anisotropic) Combo[13].Enabled = true; else Combo[13].Enabled = false;

		InfoText[14] = new label ("MipMap Level",440,164);
		Combo[14].Items.Add("0");
		Combo[14].Items.Add("16");
		Combo[14].Items.Add("32");
		Combo[14].Items.Add("64");
		Combo[14].Text = MIP_LEVEL.ToString();


		InfoText[15] = new label ("Shade Mode",440,204);
		Combo[15].Items.Add("Flat");
		Combo[15].Items.Add("Gouraud");
		Combo[15].Items.Add("Phong");
		Combo[15].Text = SHADE_MODE.ToString();

		InfoText[16] = new label ("Polygon Count",440, 244);
		Combo[16].Items.Add("Medium");
		Combo[16].Items.Add("High");
		Combo[16].Text = "Medium";

		// This runs after the items exist and sets rows 0 to 6 to their first entry, so Resolution
		// and Refresh Rate start at Windows Default.
		for (int i=0; i<=6;i++) Combo[i].Text = Combo[i].Items[0].ToString();

		Check[0] = new checkbox("Windowed", 540, 280);
		Check[1] = new checkbox("Disable Discreet Timing", 540, 310, 160, 25);
		Check[2] = new checkbox("No Sound", 540, 340);
		Check[3] = new checkbox("Show FPS", 540, 370);
		for (int i=0; i<=3;i++) Controls.Add(Check[i]);

		for (int i=0; i<=16;i++)
		{
			Controls.Add(InfoText[i]);
			Controls.Add(Combo[i]);
		}

		button StartButton = new button("Start", 540,420,200,40);
		StartButton.Click  += new EventHandler(StartButton_Click);
		Controls.Add(StartButton);
	}

	/// ***************************** ///
	///  GUI-Components Methods
	/// ***************************** ///

	void Texture_Filter_TextChanged (Object sender, EventArgs e)
	{
		// Anisotropy applies only with the anisotropic filter, so its combo box is enabled only
		// while that filter is shown.
		if (Combo[12].Text == "Anisotropic") Combo[13].Enabled = true; else Combo[13].Enabled = false;
	}

	void Present_Interval_TextChanged (Object sender, EventArgs e)
	{
		// Immediate presentation forces the timing-disable box on and locks it. Any other interval
		// clears and unlocks it, so an earlier tick there is lost when switching away.
		if (Combo[9].Text == "Immediate") {Check[1].Checked = true; Check[1].Enabled = false;}
		else {Check[1].Checked = false; Check[1].Enabled = true;}
	}




	/// ***************************************************************** ///
	///  Detect
	/// ***************************************************************** ///

	void Detect()
	{
		// Each combo box is mapped by exact string comparison against its item texts, so renaming
		// an item in Components needs the same change here. Text that matches nothing leaves the
		// field as it was.
		if (Combo[4].Text == "Windows Default")
		{
	    	WIDTH = manager.CurrentDisplayMode.Width;
		   	HEIGHT = manager.CurrentDisplayMode.Height;
		}
		if (Combo[4].Text == "800 x 600") {WIDTH = 800; HEIGHT = 600;}
		if (Combo[4].Text == "1024 x 768") {WIDTH = 1024; HEIGHT = 768;}
		if (Combo[4].Text == "1280 x 1024") {WIDTH = 1280; HEIGHT = 1024;}
		if (Combo[4].Text == "1600 x 1200") {WIDTH = 1600; HEIGHT = 1200;}

		if (Combo[5].Text == "Windows Default")	REFRESH = manager.CurrentDisplayMode.RefreshRate;
		if (Combo[5].Text == "60 Hz")		REFRESH = 60;
		if (Combo[5].Text == "70 Hz")		REFRESH = 70;
		if (Combo[5].Text == "75 Hz")		REFRESH = 75;
		if (Combo[5].Text == "85 Hz")		REFRESH = 85;
		if (Combo[5].Text == "100 Hz") 	REFRESH = 100;

		if (Combo[7].Text == "Hardware") HARDWARE_VERTEX_PROCESSING = true; else HARDWARE_VERTEX_PROCESSING = false;
		if (Combo[8].Text == "D16") DEPTH_FORMAT  = DepthFormat.D16;
		if (Combo[8].Text == "D24S8") DEPTH_FORMAT = DepthFormat.D24S8;
		if (Combo[8].Text == "D24X4S4") DEPTH_FORMAT = DepthFormat.D24X4S4;
		if (Combo[8].Text == "D24X8") DEPTH_FORMAT = DepthFormat.D24X8;
		if (Combo[8].Text == "D32") DEPTH_FORMAT = DepthFormat.D32;
		if (Combo[9].Text == "Immediate") PRESENT_INTERVAL = PresentInterval.Immediate;
		if (Combo[9].Text == "One") PRESENT_INTERVAL = PresentInterval.One;
		if (Combo[9].Text == "Two") PRESENT_INTERVAL = PresentInterval.Two;
		if (Combo[10].Text == "64 bit") FPU_PRESERVE = true; else FPU_PRESERVE = false;
		if (Combo[11].Text == "None") FSAA = MultiSampleType.None;
		if (Combo[11].Text == "TwoSamples") FSAA = MultiSampleType.TwoSamples;
		if (Combo[11].Text == "FourSamples") FSAA = MultiSampleType.FourSamples;
		if (Combo[12].Text == "Point") TEXTURE_FILTER = TextureFilter.Point;
		if (Combo[12].Text == "Linear") TEXTURE_FILTER = TextureFilter.Linear;
		if (Combo[12].Text == "Anisotropic") TEXTURE_FILTER = TextureFilter.Anisotropic;
		if (Combo[13].Text == "2x") ANISOTROPY = 2;
		if (Combo[13].Text == "4x") ANISOTROPY = 4;
		if (Combo[13].Text == "8x") ANISOTROPY = 8;
		if (Combo[13].Text == "16x") ANISOTROPY = 16;
		if (Combo[14].Text == "0")  MIP_LEVEL = 0;
		if (Combo[14].Text == "16") MIP_LEVEL = 16;
		if (Combo[14].Text == "32") MIP_LEVEL = 32;
		if (Combo[14].Text == "64") MIP_LEVEL = 64;
		if (Combo[15].Text == "Flat") SHADE_MODE = ShadeMode.Flat;
		if (Combo[15].Text == "Gouraud") SHADE_MODE = ShadeMode.Gouraud;
		if (Combo[15].Text == "Phong") SHADE_MODE = ShadeMode.Phong;

		if (Combo[16].Text == "Medium")  HIGH_POLYGON_COUNT = false;
		if (Combo[16].Text == "High") HIGH_POLYGON_COUNT = true;

		// Windowed mode comes after the resolution mapping and overrides it with a fixed 400 x 300
		// size.
		if (Check[0].Checked) {WINDOWED = true; WIDTH = 400; HEIGHT = 300;} else WINDOWED = false;
		// Both of these check boxes are phrased as negations, so a tick sets DISCREET_TIME or
		// SOUND to false.
		if (Check[1].Checked) DISCREET_TIME = false; else DISCREET_TIME = true;
		if (Check[2].Checked) SOUND = false; else SOUND = true;
		if (Check[3].Checked) SHOW_FPS = true; else SHOW_FPS = false;
	}




	/// ************************************************************* ///
	///  Start GUI-Components Events
	/// ************************************************************* ///

	void StartButton_Click (Object sender, EventArgs e)
	{
		// Detect runs first so the static fields hold the current choices by the time the Demo is
		// constructed. In fullscreen mode the dialog is hidden in the meantime; in windowed mode
		// it stays visible.
		Detect();
		if (!WINDOWED) Visible = false;
		new Demo();
		// At the end of the script Application.Exit has closed this window already.
		if (IsDisposed) return;
		// Otherwise the dialog is shown again and brought to the front so another run can be
		// started.
		Visible = true;
		Activate();
	}




	/// ***************************************************************** ///
	///  Constructor
	/// ***************************************************************** ///

	public Interface()
	{
		FormInit("Ixnevex/Pelririx Demo Interface", 800, 500);
		Components();
	}




	// #################################################################################
	// Main
	// #################################################################################

	static void Main()
	{
		// DirectXException must be caught before Exception, because C# rejects a catch clause that
		// an earlier, more general one already covers.
		try
		{
			Application.Run (new Interface());
		}

		catch (DirectXException CatchDIRECTX)
		{
			// DirectX errors show the message, the source and the DirectX error string; any other
			// exception is shown with its full ToString text, including the stack trace.
			MessageBox.Show(CatchDIRECTX.Message.ToString()+"\n"+CatchDIRECTX.Source.ToString()
						+ " - " + CatchDIRECTX.ErrorString.ToString());
		}

		catch (Exception CatchSYSTEMCLR)
		{
			MessageBox.Show(CatchSYSTEMCLR.ToString());
		}
    }
}

}
