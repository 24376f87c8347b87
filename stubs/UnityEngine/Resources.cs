// Stand-in of Unity (Resources, TextAsset, WWW): Resources reads Assets/Resources/<path>.<ext> under the working folder; WWW does a real HTTP GET.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes;
	}

	public static class Resources
	{
		static readonly string[] images = { ".png", ".jpg", ".jpeg", ".bmp", ".tga", ".gif", ".psd" }, sounds = { ".wav", ".ogg", ".mp3", ".aif", ".aiff" };

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", Path.GetDirectoryName(path.TrimStart('/')) ?? ""), stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, stem + ".*").OrderBy(f => f))
			{
				string ext = Path.GetExtension(f).ToLowerInvariant();
				Type kind = images.Contains(ext) ? typeof(Texture2D) : sounds.Contains(ext) ? typeof(AudioClip) : ext == ".ttf" || ext == ".otf" ? typeof(Font) : typeof(TextAsset);
				if (Path.GetFileNameWithoutExtension(f) != stem || !type.IsAssignableFrom(kind)) continue;
				Object o;
				if (kind == typeof(Texture2D)) { Texture2D t = new Texture2D(0, 0); o = t.LoadImage(File.ReadAllBytes(f)) ? t : null; }
				else if (kind == typeof(TextAsset)) { byte[] b = File.ReadAllBytes(f); o = new TextAsset { bytes = b, text = File.ReadAllText(f) }; }
				else o = (Object)Activator.CreateInstance(kind);
				if (o != null) { o.name = path; return o; }
			}
			return null;
		}
		/// <summary>
		/// Frees nothing here, whereas Unity unloads assets that nothing uses.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		public readonly string url;
		public string error;
		public byte[] bytes;
		public bool isDone => done;
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
		public WWW(string url) { this.url = url; Fetch(); }
		async void Fetch()
		{
			try
			{
				HttpResponseMessage r = await http.GetAsync(url);
				bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
			done = true;
		}
	}
}
