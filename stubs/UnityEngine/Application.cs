// Stand-in for Unity's Application (UnityEngine), RuntimePlatform and SystemLanguage: the running player. A release
// build playing on the desktop (not the editor, not a phone); persistentDataPath is the folder the host gives
// EngineLoop.Reset. Quit() saves PlayerPrefs, sends OnApplicationQuit to the scripts of active objects and raises EngineLoop.QuitRequested.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Application
	{
		private static string s_PersistentDataPath;

		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");
					Directory.CreateDirectory(s_PersistentDataPath);
				}
				return s_PersistentDataPath;
			}
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isMobilePlatform
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				{
					return RuntimePlatform.WindowsPlayer;
				}
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
				{
					return RuntimePlatform.OSXPlayer;
				}
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>Asked-for frame rate; the host's EngineLoop.FrameTime decides the real one.</summary>
		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!mb.m_Destroyed)
				{
					Messages.Send(mb, "OnApplicationQuit");
				}
			}
			EngineLoop.QuitRequested = true;
		}

		internal static void Reset(string persistentDataPath)
		{
			s_PersistentDataPath = persistentDataPath;
			if (!string.IsNullOrEmpty(persistentDataPath))
			{
				Directory.CreateDirectory(persistentDataPath);
			}
			targetFrameRate = -1;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		German = 15,
		Unknown = 42
	}
}
