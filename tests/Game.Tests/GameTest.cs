using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a fresh world, an empty preference file and the shared state as the game starts it.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly Host host = new Host();
	protected readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	/// <summary>The message server stand-in, reached as the proxy, serving from a folder of the tests' own.</summary>
	protected static readonly MessageServer messages;
	protected static readonly string messageFolder = Path.Combine(Path.GetTempPath(), "messages-" + Guid.NewGuid());

	static readonly FieldInfo[] globals = typeof(GLOBAL).GetFields(BindingFlags.Static | BindingFlags.Public);
	static readonly object[] startValues = globals.Select(f => f.GetValue(null)).ToArray();

	static GameTest()
	{
		Directory.CreateDirectory(messageFolder);
		messages = new MessageServer(messageFolder, 0);
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + messages.Port);
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("GAME_EDITION", null);
		Engine.Output = output;
		for (int i = 0; i < globals.Length; i++) globals[i].SetValue(null, startValues[i]);
		// The game has one achievements object a run; the handlers an earlier test's objects left on the plugin's events go.
		foreach (var e in typeof(GameCenterManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(GameCenterManager.GameCenterEventHandler))) e.SetValue(null, null);
	}

	protected void Run(params string[] lines) { foreach (var line in lines) host.Execute(line); }
	/// <summary>From the title screen to the main menu, as the game starts; then the menu taps given (a null one is
	/// skipped) and two seconds for the scene they load.</summary>
	protected void Menu(params string[] taps)
	{
		PlayerPrefs.SetFloat("GameStarts", 1);
		host.Start("Title");
		Run("wait 1.5", "touch 500 400", "wait 2.2");
		foreach (var t in taps) if (t != null) Run("tap " + t);
		Run("wait 2");
	}
	/// <summary>A stone of that team left on the sheet by an earlier turn.</summary>
	protected static GameObject Place(GameObject prefab, string team, float x, float z)
	{
		var stone = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
		stone.tag = "InactiveStone";
		stone.GetComponent<StoneOwner>().stoneOwnerTeam = team;
		return stone;
	}

	protected static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }
	protected static T Script<T>() where T : Component { return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
