// Stand-in for the engine's Material, Shader, Texture and Texture2D: plain values, nothing is drawn (UnityEngine).
namespace UnityEngine
{
	public class Shader : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public void CopyPropertiesFromMaterial(Material mat) { mainTexture = mat.mainTexture; }
	}
}
