/// Stand-in for Managed DirectX 9 (Microsoft.DirectX.AudioVideoPlayback): opens the file and keeps
/// the player's state; no sound is played.
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{

public class Audio
{
	public bool Playing {get; private set;}

	/// <summary>
	/// In hundredths of a decibel, 0 being the loudest.
	/// </summary>
	public int Volume {get; set;}

	/// <summary>
	/// Throws when the file is missing.
	/// </summary>
	public Audio (string fileName)
	{
		File.ReadAllBytes(fileName);
	}

	public void Play ()
	{
		Playing = true;
	}

	public void Stop ()
	{
		Playing = false;
	}
}

}
