using System;
using System.IO;
using UnityEngine;

/// <summary>A fresh run for each test: empty data folder and prefs, no scene, statics as at start.</summary>
public static class Fixture
{
	public static string Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		foreach (var t in typeof(MainEditor).Assembly.GetTypes())
			if (t.TypeInitializer != null && !t.IsGenericTypeDefinition) t.TypeInitializer.Invoke(null, null);
		return dir;
	}
}
