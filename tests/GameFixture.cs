using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does, on a fresh data folder, with the game's static state as at launch.</summary>
public abstract class GameTest : IDisposable
{
	private static readonly List<KeyValuePair<FieldInfo, object>> s_Statics = Snapshot();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "parking-test-" + Guid.NewGuid().ToString("N"));

	private static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var list = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameSave).Assembly.GetTypes())
		{
			if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
		return list;
	}

	protected GameTest()
	{
		EngineHost.Echo = false;
		EngineHost.Verbose = false;
		Start();
	}

	/// <summary>Launches the game again on the same data folder, as after a restart.</summary>
	protected void Start(string recommendUrl = null)
	{
		Assert.Empty(EngineHost.Errors.Select(e => e.ToString()));    // the restart would drop them
		foreach (var pair in s_Statics) pair.Key.SetValue(null, pair.Value);
		SystemInfo.deviceUniqueIdentifier = Device;
		Game.Start(DataPath, recommendUrl ?? "http://127.0.0.1:9/");
	}

	protected string Device = "test-device";

	protected string Do(string command) { return Host.Execute(command); }

	protected void Wait(float seconds) { EngineHost.Run(seconds); }

	/// <summary>Runs frames in real time (downloads end on other threads) until done() holds or the seconds pass.</summary>
	protected bool WaitFor(Func<bool> done, float seconds = 10)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			EngineHost.Frame();
			if (done()) return true;
			System.Threading.Thread.Sleep(5);
		}
		return false;
	}

	protected GameObject Obj(string path) { return EngineHost.Find(path, true); }

	protected T Get<T>(string path) where T : Component { return Obj(path).GetComponent<T>(); }

	protected bool Printed(string line) { return EngineHost.Printed.Contains(line); }

	protected void ClearPrinted() { EngineHost.Printed.Clear(); }

	/// <summary>Sends what the Android side would send to a named object.</summary>
	protected void Android(string objectName, string method, string value)
	{
		GameObject.Find(objectName).SendMessage(method, value);
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors.Select(e => e.ToString()));
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
