// Stand-in for the Unity engine's static services: Time (the frame clock), Random, Debug (the
// log), Application and the attributes the scripts carry.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Moves only by the dt that each Scene.Frame adds, not by the wall clock as in Unity, so
		/// time stands still between frames.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = random.NextDouble() * 2 * Math.PI;
				double radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}

	public enum LogType
	{
		Log,
		Exception
	}

	public static class Debug
	{
		/// <summary>
		/// A player build, not a development one.
		/// </summary>
		public static bool isDebugBuild
		{
			get { return false; }
		}

		public static void Log(object message)
		{
			Application.Report(message == null ? "Null" : message.ToString(), string.Empty, LogType.Log);
		}

		public static void LogException(Exception exception)
		{
			Application.Report(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
	}

	public enum SystemLanguage
	{
		English,
		ChineseSimplified
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>
		/// Every log line; without a listener the log goes to standard error.
		/// </summary>
		public static event LogCallback logMessageReceived;

		public static string persistentDataPath { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TentsAndTrees");

		public static SystemLanguage systemLanguage
		{
			// Always English in this stub, whatever the system's language, unlike Unity, which
			// reports the device's language.
			get { return SystemLanguage.English; }
		}

		public static string productName
		{
			get { return "Tents and Trees"; }
		}

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
			{
				logMessageReceived(condition, stackTrace, type);
			}
			else
			{
				Console.Error.WriteLine(condition + (type == LogType.Exception ? "\n" + stackTrace : string.Empty));
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
