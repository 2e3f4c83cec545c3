// The engine's part for the game's scripts: loads the scenes that Scenes.cs builds, runs the frame loop and takes the typed commands that the README lists, one a line.
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public static void Main()
	{
		Engine.Echo = true;
		Begin("prefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	/// <summary>
	/// Loads a scene from the build's list with the PlayerPrefs of prefsFile (none: empty, in memory).
	/// </summary>
	public static void Begin(string prefsFile, string scene = "MainMenu")
	{
		Scenes.Register();
		PlayerPrefs.Open(prefsFile);
		Engine.Begin(scene);
	}

	/// <summary>
	/// Runs one command; false once the game has quit or was told to.
	/// </summary>
	public static bool Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.FirstOrDefault())
			{
				case null:
					break;
				case "click":
					Scenes.Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
					break;
				case "key":
					Engine.Press(Enum.Parse<KeyCode>(w[1]));
					break;
				case "drive":
					Get("Launcher").GetComponent<Rigidbody>().velocity = new Vector3(float.Parse(w[1]), 0, float.Parse(w[2]));
					Engine.Step();
					break;
				case "wait":
					Engine.Run(float.Parse(w[1]));
					break;
				case "look":
					Look();
					break;
				case "quit":
					return false;
				default:
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
		{
			Console.WriteLine("commands: click NAME [N], key Escape, drive X Z, wait S, look, quit");
		}
		return !Engine.Quit;
	}

	/// <summary>The scene's object of that name, shown or not.</summary>
	public static GameObject Get(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	static void Look()
	{
		var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine($"scene {Application.loadedLevelName}, time {Time.time:0.0} s, timeScale {Time.timeScale}");
		Console.WriteLine("shown: " + string.Join(", ", shown.Select(o => o.name).Distinct()));
		foreach (var o in shown)
		{
			if (o.GetComponent<Text>() is Text t)
				Console.WriteLine($"text {o.name}: \"{t.text}\"");
			if (o.GetComponent<Image>() is Image i)
				Console.WriteLine($"bar {o.name}: {i.fillAmount:0.00}");
			if (o.GetComponent<Rigidbody>() != null && o.tag == "Player")
				Console.WriteLine($"{o.name} at {o.transform.position}");
		}
		Console.WriteLine("banners: " + string.Join(", ", admob.Admob.Instance().banners));
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
	}
}
