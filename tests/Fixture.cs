using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A fresh run for each test (empty data folder and prefs, statics as at start) and the start's scenes.</summary>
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
		Scenes.RegisterAll();
		return dir;
	}

	/// <summary>A fresh run started at the named scene, with its first frame run.</summary>
	public static string Start(string scene)
	{
		string dir = Fresh();
		Engine.LoadScene(scene);
		Engine.Frame(0.02f);
		return dir;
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
		Named(name, k).GetComponent<Button>().onClick.Invoke();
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
