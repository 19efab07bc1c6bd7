using System.Collections.Generic;
using UnityEngine;

public static class TextManager
{
	// The English strings, from a key=value file of the build's resources.
	public static readonly Dictionary<string, string> translate = load("Strings/en");

	private static Dictionary<string, string> load(string path)
	{
		var strings = new Dictionary<string, string>();
		foreach (string line in ((TextAsset)Resources.Load(path)).text.Split('\n'))
		{
			int equals = line.IndexOf('=');
			if (equals > 0) strings[line.Substring(0, equals)] = line.Substring(equals + 1).TrimEnd('\r');
		}
		return strings;
	}
}
