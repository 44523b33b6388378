// Stand-in for the Unity engine (UnityEngine.ScreenCapture): there is no renderer, so a capture is
// a blank placeholder file.
using System.IO;

namespace UnityEngine
{
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new byte[0]);
		}
	}
}
