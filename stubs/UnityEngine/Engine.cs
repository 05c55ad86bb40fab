// Stand-in for the Unity engine: its player loop on a simulated clock. Each frame it calls Awake once on each
// behaviour whose object is active for the first time, Start before its first Update, Update on active
// behaviours, then every Invoke that is due, in time order (an Invoke fires even when its object was deactivated).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; } = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Engine
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static int frame;

		// A new scene: no behaviours, no pending invokes, the clock at 0.
		public static void Reset()
		{
			behaviours.Clear();
			invokes.Clear();
			frame = 0;
			Time.time = 0;
		}

		internal static void Register(MonoBehaviour behaviour) => behaviours.Add(behaviour);

		internal static void Schedule(MonoBehaviour target, string method, float delay) => invokes.Add((Time.time + delay, target, method));

		public static void Step()
		{
			Time.time = ++frame * Time.deltaTime;
			var active = behaviours.Where(b => b.gameObject.activeSelf).ToList();
			foreach (var behaviour in active.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach (var behaviour in active.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in active)
				Call(behaviour, "Update");
			while (invokes.Any(i => i.due <= Time.time))
			{
				var next = invokes.Where(i => i.due <= Time.time).MinBy(i => i.due);
				invokes.Remove(next);
				next.target.GetType().GetMethod(next.method, AnyInstance, Type.EmptyTypes).Invoke(next.target, null);
			}
		}

		static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, AnyInstance, Type.EmptyTypes)?.Invoke(behaviour, null);
	}
}
