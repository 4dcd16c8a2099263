// Stand-in for the Unity engine (not the engine itself): game objects, their activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.roots.Add(this);
			Attach(new Transform());
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			if (value) Activate();
		}

		// Wakes the components of every object under this one that is now active in the hierarchy.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray()) c.Wake();
			foreach (Transform child in transform) child.gameObject.Activate();
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			foreach (Transform child in transform) child.gameObject.MarkDestroyed();
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
			{
				if (c is T t) return t;
			}
			return default;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy) c.Wake();
			return c;
		}

		/// <summary>The first object of that name that is active in the hierarchy.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.All())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>Calls the method, public or not, on every component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray()) received |= c.Call(methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}
}
