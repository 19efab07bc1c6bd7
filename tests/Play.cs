using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a first launch would, and plays the example's commands on its scenes.
public abstract class Play
{
	private readonly StringWriter _output = new StringWriter();

	protected Play()
	{
		Console.SetOut(_output);
		PlayerPrefs.DeleteAll();
		PluginScript.Instance.GPGSLogout();
		GameManager.selectedPlanet = 1;
		GameManager.selectedZone = 0;
		GameManager.selectedHardness = 0;
		GameManager.runOnce = GameManager.ask4RateOnce = true;
		LoadingUI.nextScene = LoadingUI.NextScene.Home;
		Scenes.TimeSkip = 0;
	}

	// Launches the game, then plays the script: what it prints.
	protected string Launch(string script = "")
	{
		Program.Launch();
		return Run(script);
	}

	protected string Run(string script)
	{
		int start = _output.GetStringBuilder().Length;
		foreach (string line in script.Split('\n')) Program.Run(line);
		return _output.ToString().Substring(start);
	}

	// From home to a level of planet 1, begun.
	protected string StartLevel(int zone = 0, string script = "")
	{
		PrefManager.isFirstGame = false;
		Launch();
		GameManager.selectedZone = zone;
		return Run("load Game\nsend Director GameStart\nsend Director GameBegin\n" + script);
	}

	protected static GameObject Active(string name) { return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }
	protected static T Active<T>(string name) { return Active(name).GetComponent<T>(); }
	protected static string Text(string name) { return Active(name).GetComponentInChildren<UILabel>().text; }
	protected static string Sprite(string name) { return Active<UISprite>(name).spriteName; }
	protected static bool Tappable(string name) { return Active<BoxCollider>(name).enabled; }
}
