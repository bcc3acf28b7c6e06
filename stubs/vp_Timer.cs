// Stand-in for the vp_Timer utility: In(delay, callback) runs the callback once after delay
// seconds of scaled game time, counted by the frame loop; a scene load drops pending timers with
// the scene's objects.
using System.Collections.Generic;
using System.Linq;

public class vp_Timer
{
	public delegate void Callback();

	class Entry
	{
		public float left;
		public Callback callback;
	}

	static readonly List<Entry> entries = new List<Entry>();

	public static void In(float delay, Callback callback)
	{
		entries.Add(new Entry { left = delay, callback = callback });
	}

	/// <summary>Called once a frame with the scaled frame time.</summary>
	public static void Tick(float deltaTime)
	{
		foreach (var e in entries.ToList())
		{
			e.left -= deltaTime;
			if (e.left > 0f) continue;
			entries.Remove(e);
			try { e.callback(); }
			catch (System.Exception ex) { UnityEngine.Engine.Errors.Add(ex); UnityEngine.Debug.LogError(ex.ToString()); }
		}
	}

	/// <summary>Drops every pending timer (a fresh run).</summary>
	public static void CancelAll() { entries.Clear(); }
}
