// The example: starts the game and reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// Progress persists between runs in this folder (or the one given as the first argument).
			string save = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObtaTor");
			GameHost.Start(save);
			string line;
			// Reading stops at the end of input, or once the game has asked to quit, which is
			// checked before each line is read.
			while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// rest is the text after the command word with inner spaces kept, so "click
				// Canvas/Play Button" passes "Canvas/Play Button". It is null for a bare word,
				// which makes "show" list every active root.
				string rest = w.Length > 1 ? line.Substring(w[0].Length).Trim() : null;
				float s, x, y;
				if (w.Length == 0)
				{
					continue;
				}
				else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out s))
				{
					GameHost.Run(s);
				}
				else if (w[0] == "click" && rest != null)
				{
					Say(GameHost.Click(rest));
				}
				else if (w[0] == "touch" && w.Length == 4 && Number(w[2], out x) && Number(w[3], out y))
				{
					Say(GameHost.Touch(w[1], x, y));
				}
				else if (w[0] == "key" && w.Length == 2)
				{
					Say(GameHost.Key(w[1]));
				}
				else if (w[0] == "show")
				{
					Console.Write(GameHost.Show(rest));
				}
				else if (w[0] == "quit" && w.Length == 1)
				{
					Application.Quit();
					break;
				}
				else
				{
					Console.WriteLine("unknown command: " + line);
				}
			}
		}

		private static bool Number(string text, out float value)
		{
			// The invariant culture makes "0.5" parse on any locale. "0,5" fails, so the whole
			// line is reported as an unknown command.
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		private static void Say(string problem)
		{
			// Success is silent; only a returned problem is printed.
			if (problem != null)
			{
				Console.WriteLine(problem);
			}
		}
	}
}
