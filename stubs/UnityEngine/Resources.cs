// Stand-in for Unity's Resources (UnityEngine): loading assets from the build's Resources folders. No assets are
// shipped with this build, so every load finds nothing and answers null.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return null;
		}
	}
}
