using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// <para>Interface into screen capture functionality.</para>
/// </summary>
public static class ScreenCapture
{
	/// <summary>
	/// Implemented natively by the engine; superSize multiplies the screen resolution of the saved
	/// image.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public static extern void CaptureScreenshot(string filename, int superSize);
}
