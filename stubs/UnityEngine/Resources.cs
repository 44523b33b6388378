// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset, Material): assets read from the
// Resources folder beside the program. A prefab is kept in a plain text form (below) and loads as
// a template outside the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		private static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		/// <summary>
		/// The asset at path (no extension): a GameObject from NAME.prefab, a TextAsset from
		/// NAME.bytes, an AudioClip or Material from a file of that name; null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			if (!loaded.TryGetValue(key, out Object asset))
			{
				string extension = typeof(T) == typeof(GameObject) ? ".prefab" : typeof(T) == typeof(TextAsset) ? ".bytes" : ".*";
				string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + extension).FirstOrDefault() : null;
				if (file == null)
				{
					return null;
				}
				if (typeof(T) == typeof(GameObject))
				{
					asset = Prefab.Parse(File.ReadAllLines(file));
				}
				else if (typeof(T) == typeof(TextAsset))
				{
					asset = new TextAsset { bytes = File.ReadAllBytes(file) };
				}
				else
				{
					asset = (Object)Activator.CreateInstance(typeof(T));
				}
				asset.name = Path.GetFileName(path);
				loaded[key] = asset;
			}
			return asset as T;
		}

		/// <summary>
		/// Drops the cached copy; the next Load reads the file again.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in loaded.Where(p => p.Value == assetToUnload).ToList())
			{
				loaded.Remove(pair.Key);
			}
		}
	}

	/// <summary>
	/// The plain prefab form: one object a line, two spaces of indent a level; a '-' before the name
	/// makes the object inactive; the name runs up to the first ':', after which come its
	/// components, e.g. "Btn_Start : Button" or "Label : Text(Play)"; what stands in parentheses
	/// configures the component.
	/// </summary>
	internal static class Prefab
	{
		internal static GameObject Parse(string[] lines)
		{
			List<GameObject> levels = new List<GameObject>();
			GameObject root = null;
			foreach (string line in lines)
			{
				string body = line.TrimStart(' ');
				if (body.Length == 0)
				{
					continue;
				}
				int depth = (line.Length - body.Length) / 2;
				bool inactive = body.StartsWith("-");
				if (inactive)
				{
					body = body.Substring(1);
				}
				int colon = body.IndexOf(':');
				GameObject go = new GameObject(colon < 0 ? body.TrimEnd() : body.Substring(0, colon), false);
				go.SetActive(!inactive);
				if (colon >= 0)
				{
					foreach (string spec in SplitComponents(body.Substring(colon + 1)))
					{
						int paren = spec.IndexOf('(');
						string typeName = paren < 0 ? spec : spec.Substring(0, paren);
						Component component = go.AddComponent(FindType(typeName));
						if (paren >= 0)
						{
							component.Configure(spec.Substring(paren + 1, spec.Length - paren - 2));
						}
					}
				}
				if (depth == 0)
				{
					root = go;
				}
				else
				{
					go.transform.SetParent(levels[depth - 1].transform);
				}
				levels.RemoveRange(depth, levels.Count - depth);
				levels.Add(go);
			}
			return root;
		}

		private static IEnumerable<string> SplitComponents(string text)
		{
			int depth = 0;
			int start = 0;
			for (int i = 0; i <= text.Length; i++)
			{
				if (i == text.Length || (text[i] == ',' && depth == 0))
				{
					string spec = text.Substring(start, i - start).Trim();
					if (spec.Length > 0)
					{
						yield return spec;
					}
					start = i + 1;
				}
				else if (text[i] == '(')
				{
					depth++;
				}
				else if (text[i] == ')')
				{
					depth--;
				}
			}
		}

		/// <summary>
		/// An engine or UI component by its short name, else a game script of that name.
		/// </summary>
		private static Type FindType(string typeName)
		{
			Type type = Type.GetType("UnityEngine.UI." + typeName) ?? Type.GetType("UnityEngine." + typeName);
			if (type == null)
			{
				type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			}
			if (type == null)
			{
				throw new InvalidDataException("prefab names an unknown component: " + typeName);
			}
			return type;
		}
	}
}
