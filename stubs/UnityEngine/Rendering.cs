// Plain stand-in for the Unity engine's renderers, materials, shaders and textures, written for this project (no renderer, no real physics engine).
using System.Collections.Generic;

namespace UnityEngine {
	// Draws nothing; its bounds are a unit box through its transform.
	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = { new Material(Shader.Find("Diffuse")) };
		public Material material { get => materials[0]; set => materials[0] = value; }
		public Bounds bounds => Bounds.OfBox(transform.localToWorldMatrix);
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 offset) ? offset : Vector2.zero;
	}

	public class Shader : Object {
		internal static readonly Dictionary<string, Shader> cache = new Dictionary<string, Shader>();
		public static Shader Find(string name) {
			if (!cache.TryGetValue(name, out Shader shader))
				cache[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}
}
