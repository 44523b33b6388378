// Stand-in for the Unity player: it starts the game's GameMain in the stand-in scene, runs its
// frames on a frame clock, feeds it pointer and text input, and shows the open screens as text.
// The console program and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// The game clock's frame, in seconds.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// The time each input command lets pass after it, in seconds.
	/// </summary>
	public const float SettleTime = 0.1f;

	public const string DefaultTimeUrl = "http://127.0.0.1:8080/";

	/// <summary>
	/// Empties the scene and starts the game: the save and settings in dataDir, the time from
	/// timeUrl; with editor, the level editor, which saves its table to levelsFile.
	/// </summary>
	public static Host Start(string dataDir, string timeUrl = DefaultTimeUrl, bool editor = false, string levelsFile = null)
	{
		UnityEngine.Scene.Clear();
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = dataDir;
		GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
		main.IsEditor = editor;
		MonoBehaviourSingleton<GameUser>.GetSingleton().TimeUrl = timeUrl;
		if (levelsFile != null)
		{
			MonoBehaviourSingleton<GameConfig>.GetSingleton().FilePath = levelsFile;
		}
		Host host = new Host();
		host.Wait(SettleTime);
		return host;
	}

	/// <summary>
	/// Runs frames for that many seconds of the game clock; a long wait takes longer frames.
	/// </summary>
	public void Wait(float seconds)
	{
		float frame = Math.Max(FrameTime, seconds / 3000f);
		for (float passed = 0f; passed < seconds - 0.0001f; passed += frame)
		{
			UnityEngine.Scene.Frame(frame);
		}
	}

	/// <summary>
	/// The open screens, topmost last: each active object, indented under its parent, with its id,
	/// its text, input value, dropdown options, animation state, fill, and whether it is disabled.
	/// </summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject screen in Screens())
		{
			Describe(screen, 0, text);
		}
		return text.ToString();
	}

	public void Tap(string target)
	{
		EventSystem.current.PointerEnter(Find(target), true);
		EventSystem.current.PointerUp();
		Wait(SettleTime);
	}

	/// <summary>
	/// Presses on the first object, moves over the others in turn, and lifts.
	/// </summary>
	public void Drag(params string[] targets)
	{
		EventSystem.current.PointerEnter(Find(targets[0]), true);
		for (int i = 1; i < targets.Length; i++)
		{
			EventSystem.current.PointerEnter(Find(targets[i]), false);
		}
		EventSystem.current.PointerUp();
		Wait(SettleTime);
	}

	public void Type(string target, string text)
	{
		InputField field = Find(target).GetComponent<InputField>();
		if (field == null)
		{
			throw new ArgumentException(target + " takes no typing");
		}
		field.text = text;
		Wait(SettleTime);
	}

	public void Pick(string target, int option)
	{
		Dropdown dropdown = Find(target).GetComponent<Dropdown>();
		if (dropdown == null)
		{
			throw new ArgumentException(target + " has no options");
		}
		dropdown.value = option;
		Wait(SettleTime);
	}

	/// <summary>
	/// One command line; what it shows, or the empty string.
	/// </summary>
	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return string.Empty;
		}
		switch (words[0])
		{
			case "show":
				return Show();
			case "tap" when words.Length == 2:
				Tap(words[1]);
				return string.Empty;
			case "drag" when words.Length >= 3:
				Drag(words[1..]);
				return string.Empty;
			case "type" when words.Length >= 2:
				Type(words[1], string.Join(" ", words[2..]));
				return string.Empty;
			case "pick" when words.Length == 3:
				Pick(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
				return string.Empty;
			case "wait" when words.Length == 2:
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return string.Empty;
		}
		throw new ArgumentException("commands: show, tap X, drag X Y ..., type X TEXT, pick X N, wait SECONDS, quit");
	}

	/// <summary>
	/// An active object on the open screens: by the id that show gives, or by name, the topmost
	/// screen first.
	/// </summary>
	public GameObject Find(string target)
	{
		bool byId = int.TryParse(target, out int id);
		List<GameObject> screens = Screens();
		for (int i = screens.Count - 1; i >= 0; i--)
		{
			GameObject found = Find(screens[i], go => byId ? go.GetInstanceID() == id : go.name == target);
			if (found != null)
			{
				return found;
			}
		}
		throw new ArgumentException("nothing named " + target + " is showing");
	}

	private static GameObject Find(GameObject go, Predicate<GameObject> match)
	{
		if (!go.activeSelf)
		{
			return null;
		}
		if (match(go))
		{
			return go;
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject found = Find(go.transform.GetChild(i).gameObject, match);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	private static List<GameObject> Screens()
	{
		List<GameObject> screens = new List<GameObject>();
		Transform root = MonoBehaviourSingleton<UISystem>.GetSingleton().transform;
		for (int i = 0; i < root.childCount; i++)
		{
			if (root.GetChild(i).gameObject.activeSelf)
			{
				screens.Add(root.GetChild(i).gameObject);
			}
		}
		return screens;
	}

	/// <summary>
	/// One line for the object: its id and details, then, after a colon, its childless children
	/// that show no text; its other children follow on lines of their own.
	/// </summary>
	private static void Describe(GameObject go, int depth, StringBuilder text)
	{
		text.Append(' ', depth * 2);
		Details(go, text);
		List<GameObject> nested = new List<GameObject>();
		string separator = ":";
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (!child.activeSelf)
			{
				continue;
			}
			if (child.transform.childCount == 0 && child.GetComponent<Text>() == null && child.GetComponent<Selectable>() == null)
			{
				text.Append(separator).Append(' ');
				Details(child, text);
				separator = string.Empty;
			}
			else
			{
				nested.Add(child);
			}
		}
		text.Append('\n');
		foreach (GameObject child in nested)
		{
			Describe(child, depth + 1, text);
		}
	}

	private static void Details(GameObject go, StringBuilder text)
	{
		text.Append(go.name).Append(" #").Append(go.GetInstanceID());
		Text label = go.GetComponent<Text>();
		if (label != null)
		{
			text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		}
		InputField field = go.GetComponent<InputField>();
		if (field != null)
		{
			text.Append(" [").Append(field.text).Append(']');
		}
		Dropdown dropdown = go.GetComponent<Dropdown>();
		if (dropdown != null)
		{
			text.Append(" options:");
			for (int i = 0; i < dropdown.options.Count; i++)
			{
				text.Append(i == dropdown.value ? " *" : " ").Append(i).Append('=').Append(dropdown.options[i].text);
			}
		}
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && animator.State != null)
		{
			text.Append(" <").Append(animator.State).Append('>');
		}
		Image image = go.GetComponent<Image>();
		if (image != null && image.fillAmount < 1f)
		{
			text.Append(" fill=").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		}
		Selectable selectable = go.GetComponent<Selectable>();
		if (selectable != null && !selectable.interactable)
		{
			text.Append(" (disabled)");
		}
	}
}
