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

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("GAME_EDITION", null);
		Engine.Output = output;
		foreach (var f in typeof(GLOBAL).GetFields(BindingFlags.Static | BindingFlags.Public))
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		typeof(GLOBAL).TypeInitializer.Invoke(null, null);
	}

	protected void Run(params string[] lines) { foreach (var line in lines) host.Execute(line); }
	protected static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }
	protected static T Script<T>() where T : Component { return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
