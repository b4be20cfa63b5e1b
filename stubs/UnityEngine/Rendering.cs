// Stand-in for the Unity engine's rendering types: renderers, materials, shaders, textures, sprites, cameras and the screen. They keep what is set and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		Material own;

		public bool enabled { get; set; } = true;

		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }

		public Material sharedMaterial {
			get { return shared; }
			set {
				shared = value;
				own = null;
			}
		}

		// As in Unity, the first read makes this renderer's own copy of the shared material.
		public Material material {
			get {
				if (own == null) {
					own = shared == null ? new Material((Shader)null) : new Material(shared);
					shared = own;
				}
				return own;
			}
			set {
				own = value;
				shared = value;
			}
		}

		public virtual Bounds bounds {
			// This gives a box of zero size at the position, where Unity gives the world bounds of
			// what the renderer draws.
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		// The sprite's size at 100 pixels per unit, scaled by the transform.
		public override Bounds bounds {
			get {
				Vector3 size = Vector3.zero;
				if (sprite != null) {
					Vector3 scale = transform.lossyScale;
					size = new Vector3(sprite.rect.width / 100f * scale.x, sprite.rect.height / 100f * scale.y, 0f);
				}
				return new Bounds(transform.position, size);
			}
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, which is made and kept on first use, where Unity returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) {
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties;

		public Material(Shader shader)
		{
			this.shader = shader;
			properties = new Dictionary<string, object>();
			renderQueue = 2000;
		}

		public Material(Material source)
		{
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Shader shader { get; set; }

		public int renderQueue { get; set; }

		public Vector2 mainTextureOffset {
			get { return Get("_MainTex_Offset", Vector2.zero); }
			set { properties["_MainTex_Offset"] = value; }
		}

		T Get<T>(string key, T defaultValue)
		{
			object value;
			return properties.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public Color GetColor(string propertyName)
		{
			return Get(propertyName, Color.white);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			properties[propertyName] = texture;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			properties[propertyName + "_Offset"] = offset;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the size from a PNG header; other images leave it as it is. Nothing is decoded.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) {
				return false;
			}
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G') {
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			// Any non-empty data gives true, even data that is not an image, where Unity returns
			// false when it cannot load the data.
			return true;
		}

		internal static Texture2D FromImage(byte[] data)
		{
			Texture2D texture = new Texture2D(1, 1);
			texture.LoadImage(data);
			return texture;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = pivot;
			sprite.name = texture == null ? "" : texture.name;
			return sprite;
		}
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }

		public float orthographicSize { get; set; } = 5f;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The first active, enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in Engine.gameObjects.ToArray()) {
					if (go.live && go.tagValue == "MainCamera") {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) {
							return c;
						}
					}
				}
				return null;
			}
		}

		// Nothing is projected: screen and world points are the same.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	public static class Screen
	{
		public static int width {
			// The screen size is fixed, where Unity reports the size of the actual screen in
			// pixels.
			get { return 640; }
		}

		public static int height {
			get { return 1136; }
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel {
			get { return "Unity stand-in"; }
		}

		public static string operatingSystem {
			get { return "Android OS (stand-in)"; }
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
