// Plain stand-in for the Unity engine, written from the scripts' calls: Component and Behaviour.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectRef;
		internal bool awoken, enableSent, started;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		internal virtual void ResetRuntimeState() { awoken = enableSent = started = false; destroyed = false; }

		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }

		public Rigidbody rigidbody { get { return gameObjectRef.rigidbody; } }
		public Collider collider { get { return gameObjectRef.collider; } }
		public Camera camera { get { return gameObjectRef.camera; } }
		public Renderer renderer { get { return gameObjectRef.renderer; } }
		public GUITexture guiTexture { get { return gameObjectRef.guiTexture; } }
		public AudioSource audio { get { return gameObjectRef.audio; } }

		public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectRef.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (value) Runtime.Activate(this); else Runtime.Deactivate(this);
			}
		}
	}
}
