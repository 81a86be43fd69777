// Stand-in for Unity's Renderer and Material (engine not available here): nothing is drawn; the
// material keeps its texture.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		private Material m_Material;
		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}
}
