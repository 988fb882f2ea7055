/*
 * Tests the settings window and its input boxes through reflection. Reach gets the program's
 * private fields and methods, and reads the static Combo and Check arrays of the latest Interface.
 * The tests check the defaults, the way controls enable and check one another, that lists refuse
 * typing, that Detect copies every choice into Interface's static fields, and the key filters of
 * the number boxes. Parallel runs are disabled for the whole assembly because the tests share
 * these static fields and the open forms.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Demo.Tests
{

/// <summary>
/// Reaches the program's private members the way its own event handlers do.
/// </summary>
static class Reach
{
	/// <summary>
	/// Static is included so that Get can read static fields when it is given a Type.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static T Get<T> (object Target, string Name)
	{
		Type type = Target as Type ?? Target.GetType();
		// A Type as Target means a static field, read with a null instance. A wrong name gives a
		// null FieldInfo and fails with a NullReferenceException.
		return (T)type.GetField(Name, All).GetValue(Target is Type ? null : Target);
	}

	public static void Set (object Target, string Name, object Value)
	{
		// Only fields found on Target's runtime type are reached, and a base class's private
		// fields are not found this way.
		Target.GetType().GetField(Name, All).SetValue(Target, Value);
	}

	public static object Call (object Target, string Name, params object[] Arguments)
	{
		Type type = Target.GetType();
		while (type.GetMethod(Name, All) == null) type = type.BaseType;
		return type.GetMethod(Name, All).Invoke(Target, Arguments);
	}

	public static ComboBox[] Combo {get {return Get<ComboBox[]>(typeof(Interface), "Combo");}}
	public static CheckBox[] Check {get {return Get<CheckBox[]>(typeof(Interface), "Check");}}

	/// <summary>
	/// Types one key into a control and tells whether the control swallowed it.
	/// </summary>
	public static bool Swallows (Control Box, char Key)
	{
		KeyPressEventArgs e = new KeyPressEventArgs(Key);
		Call(Box, "OnKeyPress", e);
		// Handled set by the control means it swallowed the key.
		return e.Handled;
	}
}


public class InterfaceTests
{
	[Fact]
	public void StartShowsTheAdapterAndEveryDefault ()
	{
		// Other tests change the static settings; the program starts with their first values.
		typeof(Interface).TypeInitializer.Invoke(null, null);
		using (Interface Settings = new Interface())
		{
			Assert.Equal("Ixnevex/Pelririx Demo Interface", Settings.Text);
			Assert.Equal(800, Settings.ClientSize.Width);
			Assert.Equal(500, Settings.ClientSize.Height);
			// The client area is centred on the screen after 5 is taken from the width and 60 from
			// the height. On a 1920 x 1080 screen that gives (1920-5-800)/2 = 557 and
			// (1080-60-500)/2 = 260.
			Assert.Equal((Screen.PrimaryScreen.Bounds.Width - 5 - 800) / 2, Settings.Location.X);
			Assert.Equal((Screen.PrimaryScreen.Bounds.Height - 60 - 500) / 2, Settings.Location.Y);

			string[] Expected = {"Managed DirectX stand-in adapter", "stand-in.dll  [9.0.0.0]", "2.0", "2.0",
				"Windows Default", "Windows Default", "X8R8G8B8", "Hardware", "D24X8", "One", "64 bit",
				"FourSamples", "Anisotropic", "16x", "64", "Gouraud", "Medium"};
			for (int i=0; i<=16; i++) Assert.Equal(Expected[i], Reach.Combo[i].Text);

			Assert.Equal(new[] {"Windowed", "Disable Discreet Timing", "No Sound", "Show FPS"}, Array.ConvertAll(Reach.Check, c => c.Text));
			Assert.Contains(Settings.Controls.Cast<Control>(), c => c is Button && c.Text == "Start");
		}
	}

	[Fact]
	public void TextureFilterEnablesAnisotropyOnlyForAnisotropic ()
	{
		using (new Interface())
		{
			Assert.Equal(new object[] {"2x", "4x", "8x", "16x"}, Reach.Combo[13].Items.Cast<object>());
			Reach.Combo[12].Text = "Point";
			Assert.False(Reach.Combo[13].Enabled);
			Reach.Combo[12].Text = "Anisotropic";
			Assert.True(Reach.Combo[13].Enabled);
			Reach.Combo[12].Text = "Linear";
			Assert.False(Reach.Combo[13].Enabled);
		}
	}

	[Fact]
	public void ImmediatePresentLocksDiscreetTimingOff ()
	{
		using (new Interface())
		{
			Reach.Combo[9].Text = "Immediate";
			Assert.True(Reach.Check[1].Checked);
			Assert.False(Reach.Check[1].Enabled);
			// Leaving Immediate unchecks Disable Discreet Timing and enables it again.
			Reach.Combo[9].Text = "Two";
			Assert.False(Reach.Check[1].Checked);
			Assert.True(Reach.Check[1].Enabled);
		}
	}

	[Fact]
	public void ListsTakeNoTyping ()
	{
		using (new Interface())
			foreach (ComboBox Box in Reach.Combo)
				Assert.True(Reach.Swallows(Box, '8'));
	}

	[Fact]
	public void DetectCarriesEveryChoiceIntoTheSettings ()
	{
		using (Interface Settings = new Interface())
		{
			string[] Choice = {"1024 x 768", "75 Hz", "Software", "D16", "Two", "32 bit", "TwoSamples", "Point", "4x", "0", "Phong", "High"};
			int[] Index = {4, 5, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16};
			// Index gives the list each Choice goes into. Combo 6 is left at its default.
			for (int i=0; i<Index.Length; i++) Reach.Combo[Index[i]].Text = Choice[i];
			Reach.Check[1].Checked = true;
			Reach.Check[2].Checked = true;
			Reach.Check[3].Checked = true;
			Reach.Call(Settings, "Detect");

			// The three checked boxes give DISCREET_TIME false, SOUND false and SHOW_FPS true.
			// "Software" gives HARDWARE_VERTEX_PROCESSING false, "32 bit" gives FPU_PRESERVE false
			// and "High" gives HIGH_POLYGON_COUNT true.
			Assert.Equal(new object[] {1024, 768, 75, false, DepthFormat.D16, PresentInterval.Two, false, MultiSampleType.TwoSamples,
				TextureFilter.Point, 4, 0, ShadeMode.Phong, true, false, false, false, true},
				new object[] {Interface.WIDTH, Interface.HEIGHT, Interface.REFRESH, Interface.HARDWARE_VERTEX_PROCESSING,
				Interface.DEPTH_FORMAT, Interface.PRESENT_INTERVAL, Interface.FPU_PRESERVE, Interface.FSAA,
				Interface.TEXTURE_FILTER, Interface.ANISOTROPY, Interface.MIP_LEVEL, Interface.SHADE_MODE,
				Interface.HIGH_POLYGON_COUNT, Interface.WINDOWED, Interface.DISCREET_TIME, Interface.SOUND, Interface.SHOW_FPS});

			// Windows Default takes the display mode; Windowed then forces 400 x 300.
			Reach.Combo[4].Text = "Windows Default";
			Reach.Combo[5].Text = "Windows Default";
			Reach.Call(Settings, "Detect");
			Assert.Equal(Screen.PrimaryScreen.Bounds.Size, new System.Drawing.Size(Interface.WIDTH, Interface.HEIGHT));
			Assert.Equal(60, Interface.REFRESH);
			Reach.Check[0].Checked = true;
			Reach.Call(Settings, "Detect");
			Assert.Equal(new[] {400, 300}, new[] {Interface.WIDTH, Interface.HEIGHT});
			Assert.True(Interface.WINDOWED);
		}
	}

	[Fact]
	public void NumberboxTakesOnlyDigitsAndFloatboxOneCommaAndMinus ()
	{
		// The two box types are private nested classes of Include, so they are found by name.
		Type Numberbox = typeof(Include).GetNestedType("numberbox", BindingFlags.NonPublic);
		Type Floatbox = typeof(Include).GetNestedType("floatbox", BindingFlags.NonPublic);
		using (TextBox Number = (TextBox)Activator.CreateInstance(Numberbox))
		using (TextBox Float = (TextBox)Activator.CreateInstance(Floatbox))
		{
			Assert.Equal(8, Number.MaxLength);
			Assert.False(Reach.Swallows(Number, '0') || Reach.Swallows(Number, '9') || Reach.Swallows(Number, '\b'));
			// Number lets digits and backspace through, swallows letters, comma and minus, and
			// holds at most 8 characters.
			Assert.True(Reach.Swallows(Number, 'a') && Reach.Swallows(Number, ',') && Reach.Swallows(Number, '-'));

			Assert.False(Reach.Swallows(Float, '5') || Reach.Swallows(Float, ',') || Reach.Swallows(Float, '-') || Reach.Swallows(Float, '\b'));
			// Float takes a comma as its separator and swallows a dot.
			Assert.True(Reach.Swallows(Float, 'x') && Reach.Swallows(Float, '.'));
			Float.Text = "-1,5";
			// Once the text already holds a comma and a minus, a second of either is swallowed,
			// while digits still pass.
			Assert.True(Reach.Swallows(Float, ',') && Reach.Swallows(Float, '-'));
			Assert.False(Reach.Swallows(Float, '7'));
		}
	}
}

}
