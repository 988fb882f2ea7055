using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace Demo.Tests
{

public class DemoTests
{
	/// <summary>
	/// Chooses in a new settings window, presses Start, and calls Look on the running demo every
	/// 50 ms until it has pressed Escape or the demo has ended. Run starts the window as Main does.
	/// A demo that does not end takes the test run down with it after 30 s.
	/// </summary>
	static Interface Start (Action Choose, Func<Demo, bool> Look, bool Run = false)
	{
		// The settings window is made before Choose runs, and Choose sets its controls through
		// Reach's static Combo and Check arrays.
		Interface Settings = new Interface();
		Choose();
		// With Run, Start is pressed only once the window is shown inside Application.Run below,
		// so the demo starts inside a message loop.
		if (Run) Settings.Shown += delegate {Reach.Call(Settings, "StartButton_Click", Settings, EventArgs.Empty);};
		else Settings.Show();
		// This thread-pool timer fires even while the UI thread is busy, and it exits the process
		// with code 1. Disposing it when Start returns cancels it.
		using (new System.Threading.Timer(delegate {Environment.Exit(1);}, null, 30000, Timeout.Infinite))
		using (System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer())
		{
			int Ticks = 0;
			Timer.Interval = 50;
			Timer.Tick += delegate
			{
				Demo demo = Application.OpenForms.OfType<Demo>().FirstOrDefault();
				// Look runs on each tick while a demo form is open, and a false from it presses
				// Escape. Because || stops at the first true, Ticks counts only the ticks on which
				// Look returned true. The 100th such tick, about 5 s at 50 ms, presses Escape
				// anyway.
				if (demo != null && (!Look(demo) || ++Ticks == 100)) Escape(demo);
			};
			Timer.Start();
			// Without Run, the Start handler is called here directly. Both timers are disposed as
			// soon as it returns, so Look is only called while it runs.
			if (Run) Application.Run(Settings);
			else Reach.Call(Settings, "StartButton_Click", Settings, EventArgs.Empty);
		}
		return Settings;
	}

	static void Escape (Demo demo)
	{
		// The Escape key goes through the demo's own OnKeyPress, with Keys.Escape cast to its
		// character, 27.
		Reach.Call(demo, "OnKeyPress", new KeyPressEventArgs((char)Keys.Escape));
	}

	static Device DeviceOf (Demo demo)
	{
		return Reach.Get<Device>(demo, "device");
	}

	[Fact]
	public void WindowedRunTakesItsStatesFromTheSettings ()
	{
		Device device = null;
		bool SettingsVisible = false;
		Size Window = Size.Empty;
		// Look returns false at once, so the demo is escaped on the first tick after the device
		// and window have been sampled.
		using (Interface Settings = Start(() => {Reach.Check[0].Checked = true; Reach.Combo[15].Text = "Flat"; Reach.Combo[12].Text = "Linear"; Reach.Combo[13].Text = "8x"; Reach.Combo[10].Text = "32 bit";},
			demo => {device = DeviceOf(demo); SettingsVisible = Reach.Check[0].Visible; Window = demo.ClientSize; return false;}))
		{
			Assert.True(SettingsVisible);
			Assert.Equal(new Size(640, 480), Window);
			Assert.True(device.PresentationParameters.Windowed);
			Assert.Equal(PresentInterval.One, device.PresentationParameters.PresentationInterval);
			Assert.Equal(CreateFlags.HardwareVertexProcessing | CreateFlags.MultiThreaded, device.CreationFlags);
			Assert.Equal(ShadeMode.Flat, device.RenderState.ShadeMode);
			Assert.Equal(new object[] {TextureFilter.Linear, TextureFilter.Linear, TextureFilter.Linear, 8, 64},
				new object[] {device.SamplerState[0].MinFilter, device.SamplerState[0].MagFilter, device.SamplerState[0].MipFilter, device.SamplerState[0].MaxAnisotropy, device.SamplerState[0].MaxMipLevel});
		}

		// A mip level of 0 leaves the mip filter alone.
		using (Start(() => {Reach.Check[0].Checked = true; Reach.Combo[14].Text = "0"; Reach.Combo[7].Text = "Software"; Reach.Combo[10].Text = "64 bit";}, demo => {device = DeviceOf(demo); return false;}))
		{
			Assert.Equal(TextureFilter.None, device.SamplerState[0].MipFilter);
			Assert.Equal(0, device.SamplerState[0].MaxMipLevel);
			// With "64 bit" in combo 10, FpuPreserve is added to the flags, while the "32 bit" run
			// above has none. "Software" in combo 7 replaces hardware vertex processing.
			// MultiThreaded is set in both runs.
			Assert.Equal(CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve | CreateFlags.MultiThreaded, device.CreationFlags);
		}
	}

	[Fact]
	public void FullScreenCoversTheResolutionAndEscapeBringsTheSettingsBack ()
	{
		bool SettingsVisible = true;
		Rectangle Window = Rectangle.Empty;
		Demo Closed = null;
		Audio Music = null;
		using (Interface Settings = Start(() => Reach.Combo[4].Text = "800 x 600",
			demo => {SettingsVisible = Reach.Check[0].Visible; Window = demo.RectangleToScreen(demo.ClientRectangle); Closed = demo; Music = Reach.Get<Audio>(demo, "DemoMusic"); return !Music.Playing;}))
		{
			Assert.False(SettingsVisible);
			Assert.Equal(new Rectangle(0, 0, 800, 600), Window);
			Assert.True(Closed.IsDisposed);
			Assert.False(Music.Playing);
			Assert.True(Settings.Visible);
		}
	}

	[Fact]
	public void ShowFpsWritesTheCountersAtTheTopLeft ()
	{
		foreach (bool Show in new[] {true, false})
		{
			bool Written = false;
			using (Start(() => {Reach.Check[0].Checked = true; Reach.Check[3].Checked = Show;}, demo =>
			{
				Bitmap Frame = DeviceOf(demo).BackBuffer;
				// Before two frames have been counted, the back buffer may not yet hold a drawn
				// frame, so looking goes on.
				if (Reach.Get<double>(demo, "FRAMES") < 2) return true;
				// Any pixel in the 100 x 80 area from (20,20) that is not black counts as written
				// text. With Show FPS off, the whole area must stay black.
				for (int x=20; x<120; x++) for (int y=20; y<100; y++) Written |= Frame.GetPixel(x, y).ToArgb() != Color.Black.ToArgb();
				return false;
			}))
				Assert.Equal(Show, Written);
		}
	}

	[Fact]
	public void MusicPlaysUnlessNoSoundAndIsMissedSilently ()
	{
		Audio Music = null;
		bool Playing = false;
		Func<Demo, bool> Listen = demo => {Music = Reach.Get<Audio>(demo, "DemoMusic"); Playing = Music != null && Music.Playing; return false;};

		using (Start(() => Reach.Check[0].Checked = true, Listen)) Assert.True(Playing);
		// With No Sound checked, the demo holds no Audio at all.
		using (Start(() => {Reach.Check[0].Checked = true; Reach.Check[2].Checked = true;}, Listen)) Assert.Null(Music);

		File.Move("Music/Mahadeva.mp3", "Music/Mahadeva.moved");
		try
		{
			int Frames = 0;
			// With the file gone, the demo still runs on for at least 3 frames and holds no Audio.
			using (Start(() => Reach.Check[0].Checked = true, demo => {Listen(demo); Frames = (int)Reach.Get<double>(demo, "FRAMES"); return Frames < 3;}))
				Assert.Null(Music);
		}
		finally {File.Move("Music/Mahadeva.moved", "Music/Mahadeva.mp3");}
	}

	[Fact]
	public void DiscreetTimingStepsOneRefreshPeriod ()
	{
		foreach (bool Discreet in new[] {true, false})
		{
			double Step = 0;
			using (Start(() => {Reach.Check[0].Checked = true; Reach.Check[1].Checked = !Discreet;}, demo =>
			{
				// TimeStep is called once by hand here. With discreet timing on, the step it
				// leaves in ElapsedTime is exactly one period of 60 Hz.
				Reach.Call(demo, "TimeStep");
				Step = Reach.Get<double>(demo, "ElapsedTime");
				return false;
			}))
				Assert.Equal(Discreet, Step == 1.0 / 60);
		}
	}

	[Fact]
	public void TheScriptEndsTheProgramAt290Seconds ()
	{
		Audio Music = null;
		int Volume = 0;
		// Run is true, so the call returns only when the program's own ending closes the settings
		// window. Look always returns true, so only the script or the 100-tick limit can end the
		// demo.
		Start(() => Reach.Check[0].Checked = true, demo =>
		{
			Music = Reach.Get<Audio>(demo, "DemoMusic");
			if (Volume == 0)
			{
				// 284 s into the script the music has begun to fade.
				Reach.Set(demo, "StartTime", Environment.TickCount - 284000.0);
				Volume = -1;
			}
			else if (Volume == -1 && Music.Volume < 0)
			{
				// The first negative volume seen proves the fade has begun. Jumping to 290 s then
				// ends the program.
				Volume = Music.Volume;
				Reach.Set(demo, "StartTime", Environment.TickCount - 290000.0);
			}
			return true;
		}, true).Dispose();
		Assert.True(Volume < 0);
		Assert.False(Music.Playing);
		// No Demo form is left open after the script ends.
		Assert.Empty(Application.OpenForms.OfType<Demo>());
	}

	[Fact]
	public void AMissingMeshEndsTheProgram ()
	{
		File.Move("Meshes/Sphere.x", "Meshes/Sphere.moved");
		try
		{
			using (Interface Settings = Start(() => Reach.Check[0].Checked = true, demo => false, true))
				Assert.True(Settings.IsDisposed);
			Assert.Empty(Application.OpenForms.OfType<Demo>());
		}
		finally {File.Move("Meshes/Sphere.moved", "Meshes/Sphere.x");}
	}

	[Fact]
	public void DeviceFailureShowsTheDirectXMessage ()
	{
		string Message = null;
		using (System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer())
		{
			// The message box is the one open form that is neither the settings nor a demo; Mono's
			// keeps its text in msgbox_text.
			Timer.Interval = 100;
			Timer.Tick += delegate
			{
				// The box is taken to be the first open form that is neither the settings window
				// nor a demo.
				Form Box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Interface) && !(f is Demo));
				if (Box == null) return;
				Message = Reach.Get<string>(Box, "msgbox_text");
				Box.Close();
			};
			Timer.Start();
			using (Interface Settings = Start(() => Reach.Combo[4].Text = "1600 x 1200", demo => false))
				Assert.True(Settings.Visible);
		}
		Assert.Equal("The back buffer is larger than the display mode.\nMicrosoft.DirectX - D3DERR_NOTAVAILABLE", Message);
	}
}

}
