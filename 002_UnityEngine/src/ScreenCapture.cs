using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// <para>Interface into screen capture functionality.</para>
/// </summary>
public static class ScreenCapture
{
	/// <summary>
	/// The stand-in engine draws nothing: this writes a blank 1x1 PNG to filename and ignores
	/// superSize.
	/// </summary>
	public static void CaptureScreenshot(string filename, int superSize) => System.IO.File.WriteAllBytes(filename, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=")); // no renderer: a blank 1x1 PNG
}
