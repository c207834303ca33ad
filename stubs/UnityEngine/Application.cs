// Stand-in for the Unity engine: Application, Screen, Debug, Time, LayerMask, Resources and the
// coroutine instructions. What would leave the program (OpenURL, Quit) is written to the log.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, where Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void LoadLevel(int index) { Moteur.DemanderNiveau(index); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 600;
		public static bool fullScreen;
		/// <summary>
		/// Fixed at 1920x1080, where Unity reports the display's current mode.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

		public static void SetResolution(int w, int h, bool plein)
		{
			// Applied at once, where Unity switches resolution only after the current frame ends.
			width = w;
			height = h;
			fullScreen = plein;
			Debug.Log("Screen.SetResolution " + w + "x" + h + (plein ? " plein écran" : " fenêtre"));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Moteur.Journal.WriteLine(message); }
		public static void LogError(object message) { Moteur.Journal.WriteLine("ERREUR " + message); }
		public static void LogException(Exception e) { Moteur.Journal.WriteLine("EXCEPTION " + e); }
	}

	public static class Time
	{
		public static float time;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return Moteur.Couches.TryGetValue(layerName, out int n) ? n : -1;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> modeles = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			if (!modeles.TryGetValue(path, out GameObject go))
			{
				go = Prefab.Lire(path);
				modeles[path] = go;
			}
			return go;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float secondes;
		public WaitForSeconds(float seconds) { secondes = seconds; }
	}
}
