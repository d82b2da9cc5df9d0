// Stand-in for Unity's immediate-mode GUI, GUIText/GUITexture, textures, materials, audio and the
// WWW helpers. Nothing is rendered or heard: GUI calls record what was drawn this frame, and a
// button answers the host's pending click when the click lies in its rect (top-left origin).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	/// <summary>One thing drawn by OnGUI this frame.</summary>
	public class Drawn
	{
		public string kind, text, style, texture;
		public Rect rect;
	}

	public static class GUI
	{
		public static List<Drawn> drawn = new List<Drawn>();

		static void Record(string kind, Rect rect, string text, GUIStyle style, Texture texture)
		{
			drawn.Add(new Drawn { kind = kind, rect = rect, text = text, style = style == null ? null : style.name, texture = texture == null ? null : texture.name });
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text, style, null);
			if (Engine.Click == null || !position.Contains(Engine.Click.Value))
				return false;
			Engine.Click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", position, text, style, null);
		}

		public static void Box(Rect position, string text)
		{
			Record("box", position, text, null, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, null, null, image);
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		/// <summary>There is no rendered screen to read here.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary>No pixels are rendered here, so there is no image to encode.</summary>
		public byte[] EncodeToPNG()
		{
			return new byte[0];
		}
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Keeps pitch and clip; nothing is heard.</summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public AudioClip clip;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s)
		{
			return System.Net.WebUtility.UrlEncode(s);
		}
	}

	public class WWWForm
	{
		public List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)");
		}
	}
}
