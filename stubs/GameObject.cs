// Plain stand-in for the Unity engine, written from the scripts' calls: GameObject (components, active, tags, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool prefab;      // held out of the scene by Host.MakePrefab
		Transform transformRef;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transformRef = new Transform();
			transformRef.gameObjectRef = this;
			components.Add(transformRef);
			Runtime.Join(new List<GameObject> { this });
		}

		public Transform transform { get { return transformRef; } }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformRef; t != null; t = t.parentRef) if (!t.gameObjectRef.activeSelfFlag) return false;
				return true;
			}
		}
		public bool active
		{
			get { return activeSelfFlag; }
			set
			{
				if (activeSelfFlag == value) return;
				bool was = activeInHierarchy;
				activeSelfFlag = value;
				Runtime.HierarchyActivity(this, was);
			}
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform c in transformRef.children.ToArray())
				foreach (GameObject g in c.gameObjectRef.Subtree()) yield return g;
		}

		public Component AddComponent(string className)
		{
			Type t = Runtime.FindComponentType(className);
			if (t == null) { Debug.LogError("Can't add component '" + className + "': no such class"); return null; }
			return AddComponent(t);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObjectRef = this;
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			foreach (Component c in components)
				for (Type t = c.GetType().BaseType; t != null; t = t.BaseType) if (t.Name == type && !c.destroyed) return c;
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.Upwards(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (go.name != parts[0] || (rooted && go.transform.parentRef != null)) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i]);
				if (t != null && t.gameObjectRef.activeInHierarchy) return t.gameObjectRef;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted and an unmatched one gives null, unlike Unity, which
			// throws when the tag is not defined.
			foreach (GameObject go in Runtime.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
