// The start: Unity's part of loading the scenes and running the scripts. It loads "Home", then
// plays the commands read from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float FRAME = 1 / 60f;

	public static void Main()
	{
		Launch();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Launch()
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene("Home");
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		Console.WriteLine("> " + string.Join(" ", words));
		switch (words[0])
		{
			case "click":
				// NGUI delivers a tap to an active object whose collider is on.
				GameObject button = Engine.Objects.FirstOrDefault(go => go.name == words[1] && go.activeInHierarchy
					&& go.GetComponents<Behaviour>().Any(c => (c is BoxCollider || c is Collider2D) && c.enabled));
				if (button) button.SendMessage("OnClick");
				else Console.WriteLine("nothing to tap at " + words[1]);
				break;
			case "key":
				Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame(FRAME);
				Input.keysDown.Clear();
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME); i > 0; i--) Engine.Frame(FRAME);
				break;
			case "send":
				Find(words[1])?.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "hit":
				Find(words[1])?.SendMessage("OnTriggerEnter2D", Pool.Instance.GetInstance(words[2]).GetComponent<Collider2D>());
				break;
			case "load":
				Engine.LoadScene(words[1]);
				break;
			case "dump":
				foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null)) Dump(go.transform, 0);
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	// The named object, an active one first, as a script holding a reference reaches it.
	private static GameObject Find(string name)
	{
		GameObject found = Engine.Objects.Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy).FirstOrDefault();
		if (found == null) Console.WriteLine("no object " + name);
		return found;
	}

	// The screen: active objects with their label texts and sprite names.
	private static void Dump(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string line = new string(' ', depth * 2) + t.name;
		foreach (UILabel label in t.GetComponents<UILabel>()) line += " \"" + label.text + "\"";
		foreach (UISprite sprite in t.GetComponents<UISprite>()) line += " [" + sprite.spriteName + "]";
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1);
	}
}
