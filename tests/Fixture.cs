using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A fresh run for each test (empty data folder and prefs, statics as at start) and the start's scenes.</summary>
public static class Fixture
{
	static readonly string dataFolder = Path.Combine(Path.GetTempPath(), "tests-" + Environment.ProcessId);
	static List<(FieldInfo field, object value)> startStatics;

	public static string Fresh()
	{
		if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
		Directory.CreateDirectory(dataFolder);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataFolder);
		NewRun();
		return dataFolder;
	}

	/// <summary>A new run of the program: no objects, statics as at start, the start's scenes registered.</summary>
	static void NewRun()
	{
		Engine.Reset();
		ResetStatics();
		Scenes.RegisterAll();
	}

	/// <summary>
	/// Every static of the program back to its start value (a type initializer runs only once, so
	/// the values are kept from the first call; lists come back empty, objects as fresh copies).
	/// </summary>
	static void ResetStatics()
	{
		if (startStatics == null)
		{
			startStatics = new List<(FieldInfo, object)>();
			foreach (var t in typeof(MainEditor).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) startStatics.Add((f, f.GetValue(null)));
			}
		}
		foreach (var (f, v) in startStatics) f.SetValue(null, Copy(v));
	}

	static object Copy(object v)
	{
		if (v == null || v is string || v is Array || v is Delegate || v.GetType().IsValueType) return v;
		if (v is IList) return Activator.CreateInstance(v.GetType());
		object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		for (var t = v.GetType(); t != null; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.GetValue(v) is IList) f.SetValue(copy, Activator.CreateInstance(f.FieldType));
		return copy;
	}

	/// <summary>A fresh run started at the named scene, with its first frame run.</summary>
	public static string Start(string scene)
	{
		string dir = Fresh();
		Engine.LoadScene(scene);
		Engine.Frame(0.02f);
		return dir;
	}

	/// <summary>A new run of the program on the same data folder, started at the named scene.</summary>
	public static void Restart(string scene)
	{
		NewRun();
		Engine.LoadScene(scene);
		Engine.Frame(0.02f);
	}

	/// <summary>A fresh run at level world_level, built but before its first frame.</summary>
	public static void Level(int world, int level)
	{
		Fresh();
		PlayerPrefs.SetInt("SelectedWorld", world);
		PlayerPrefs.SetInt("CurrentLevel", level);
		Engine.LoadScene("Level_" + world + "_" + level);
	}

	public static void Frames(int n, float seconds = 0.02f)
	{
		for (int i = 0; i < n; i++) Engine.Frame(seconds);
	}

	public static T Find<T>() where T : Component
	{
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static GameObject Named(string name, int k = 0)
	{
		return Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ElementAtOrDefault(k);
	}

	/// <summary>Clicks the K-th active button named name and runs a frame, as the host's press does.</summary>
	public static void Press(string name, int k = 0)
	{
		Button button = Named(name, k).GetComponent<Button>();
		if (button.interactable) button.onClick.Invoke();
		Engine.Frame(0.02f);
	}

	public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	/// <summary>A w x h PNG (header and data as a file chooser would give).</summary>
	public static string Png(string dir, string name, int w, int h)
	{
		var ms = new MemoryStream();
		ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13 });
		ms.Write(Encoding.ASCII.GetBytes("IHDR"));
		ms.Write(new[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, (byte)8, (byte)6, (byte)0, (byte)0, (byte)0 });
		string path = Path.Combine(dir, name);
		File.WriteAllBytes(path, ms.ToArray());
		return path;
	}
}
