// Plain stand-in for the Unity engine, written from the scripts' calls: Renderer and Material (nothing is drawn; the state is kept).
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;   // `material` gives this renderer its own copy, as Unity does

		public Material material
		{
			get
			{
				if (shared == null) shared = new Material();
				else if (!own) shared = new Material(shared);
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}

		internal override void ResetRuntimeState() { base.ResetRuntimeState(); own = false; }
	}
}
