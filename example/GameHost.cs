// The host's part, shared by the example and the tests: starts the game as the engine would (a data folder, then the
// [RuntimeInitializeOnLoadMethod] methods) and plays the event system, the touch screen, the keyboard and the screen.
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class GameHost
	{
		/// <summary>Starts the game with its saves in dataPath (a fresh temporary folder when null).</summary>
		public static void Start(string dataPath = null)
		{
			dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "obtator-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			EngineLoop.Reset(dataPath);
			EngineLoop.RunRuntimeInitializeMethods(typeof(Runner).Assembly, typeof(DG.Tweening.DOTween).Assembly, typeof(GameObject).Assembly);
		}

		public static void Run(float seconds)
		{
			EngineLoop.Run(seconds);
		}

		/// <summary>The active GameObject at a "/"-separated path from a root object, or null.</summary>
		public static GameObject Find(string path)
		{
			return GameObject.Find("/" + path.Trim('/'));
		}

		/// <summary>Clicks the Button at path and steps one frame; returns null, or why nothing was clicked.</summary>
		public static string Click(string path)
		{
			GameObject go = Find(path);
			Button button = go != null ? go.GetComponent<Button>() : null;
			string problem = go == null ? "not found: " + path
				: button == null ? "no button at " + path
				: !button.interactable || !button.isActiveAndEnabled || Blocked(go.transform) ? "button disabled: " + path
				: null;
			if (problem == null)
			{
				button.onClick.Invoke();
			}
			EngineLoop.Step();
			return problem;
		}

		/// <summary>True when a CanvasGroup on the object or above it lets no clicks through.</summary>
		private static bool Blocked(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && (!group.interactable || !group.blocksRaycasts))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Feeds a finger (phase down, held or up) at screen point x, y and steps one frame.</summary>
		public static string Touch(string phase, float x, float y)
		{
			if (phase != "down" && phase != "held" && phase != "up")
			{
				return "unknown touch phase: " + phase;
			}
			Lean.Touch.LeanTouch.SetFinger(new Vector2(x, y), held: phase != "up");
			EngineLoop.Step();
			return null;
		}

		/// <summary>Presses a key (a KeyCode name) for one frame.</summary>
		public static string Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse(name, out key))
			{
				return "unknown key: " + name;
			}
			EngineLoop.PressKey(key);
			EngineLoop.Step();
			return null;
		}

		/// <summary>The active hierarchy under path (all active root objects when null), one object a line.</summary>
		public static string Show(string path = null)
		{
			StringBuilder sb = new StringBuilder();
			if (path == null)
			{
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				{
					if (t.parent == null)
					{
						Show(sb, t, 0);
					}
				}
				return sb.ToString();
			}
			GameObject go = Find(path);
			if (go == null)
			{
				return "not found: " + path + "\n";
			}
			Show(sb, go.transform, 0);
			return sb.ToString();
		}

		private static void Show(StringBuilder sb, Transform t, int depth)
		{
			sb.Append(' ', depth * 2).Append(t.name);
			foreach (Text text in t.GetComponents<Text>())
			{
				sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
			}
			Button button = t.GetComponent<Button>();
			if (button != null)
			{
				sb.Append(button.interactable ? " [button]" : " [button] (disabled)");
			}
			sb.Append('\n');
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.gameObject.activeSelf)
				{
					Show(sb, child, depth + 1);
				}
			}
		}
	}
}
