// Stand-in for the Unity engine: game objects and the components the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject
	{
		readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			// Unity calls Awake inside AddComponent on an active object; in this stub Awake waits
			// for the next engine step.
			if (component is MonoBehaviour behaviour)
				Engine.Register(behaviour);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		// The direction the object faces, as the last LookAt turned it.
		public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

		/// <summary>
		/// Unity's LookAt turns the rotation; this stub changes only forward and leaves rotation as
		/// it was.
		/// </summary>
		public void LookAt(Transform target) => forward = (target.position - position).normalized;
	}

	public class Collider : Component { }

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude == 0 ? this : new Vector3(x / magnitude, y / magnitude, z / magnitude);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Quaternion(float x, float y, float z, float w);
}
