// Stand-in for UnityEngine's assets and storage: Resources.Load (host-registered prefabs, else files under Resources/), TextAsset, AudioClip, Texture2D, Material, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString (bytes); } }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the size from a PNG header; false when the bytes are no PNG.</summary>
		public bool LoadImage (byte[] data)
		{
			// Only the size is read and no pixels are decoded, so a JPG, which Unity also decodes,
			// returns false here.
			if (data == null || data.Length < 24 || data [1] != 'P' || data [2] != 'N' || data [3] != 'G') return false;
			width = data [16] << 24 | data [17] << 16 | data [18] << 8 | data [19];
			height = data [20] << 24 | data [21] << 16 | data [22] << 8 | data [23];
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material () { }
		public Material (Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }

		public static Object Load (string path, Type type)
		{
			Object prefab = Engine.Prefab (path);
			if (prefab != null) return type.IsInstanceOfType (prefab) ? prefab : null;
			string basePath = Path.Combine (Application.dataPath, "Resources", path);
			foreach (string ext in new[] { ".txt", ".bytes", ".wav", ".png" }) {
				string file = basePath + ext;
				if (!File.Exists (file)) continue;
				Object asset;
				if (!s_Loaded.TryGetValue (file, out asset)) {
					asset = Read (file, ext);
					asset.name = Path.GetFileNameWithoutExtension (file);
					s_Loaded [file] = asset;
				}
				if (type.IsInstanceOfType (asset)) return asset;
			}
			return null;
		}

		static Object Read (string file, string ext)
		{
			byte[] data = File.ReadAllBytes (file);
			switch (ext) {
			case ".wav":
				// Length from the data size: bytes per second sit at offset 28 of a PCM header.
				int rate = data.Length >= 44 ? BitConverter.ToInt32 (data, 28) : 0;
				return new AudioClip { length = rate > 0 ? (data.Length - 44) / (float)rate : 0f };
			case ".png":
				Texture2D tex = new Texture2D (1, 1);
				tex.LoadImage (data);
				return tex;
			default:
				return new TextAsset { bytes = data };
			}
		}

		/// <summary>
		/// Does nothing here, while in Unity it frees unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	/// <summary>Kept in one file in the folder named by GAME_DATA, written on Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		internal static string Folder {
			get {
				string dir = Environment.GetEnvironmentVariable ("GAME_DATA");
				if (string.IsNullOrEmpty (dir))
					dir = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "CarCombat");
				return dir;
			}
		}
		static string FilePath { get { return Path.Combine (Folder, "playerprefs.json"); } }

		static Dictionary<string, string> Values {
			get {
				if (s_Values == null)
					s_Values = File.Exists (FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
						: new Dictionary<string, string> ();
				return s_Values;
			}
		}

		public static void SetInt (string key, int value) { Values [key] = "i" + value; }
		public static void SetString (string key, string value) { Values [key] = "s" + value; }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue (key, out v) && v [0] == 'i' ? int.Parse (v.Substring (1)) : defaultValue;
		}
		public static string GetString (string key) { return GetString (key, string.Empty); }
		public static string GetString (string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue (key, out v) && v [0] == 's' ? v.Substring (1) : defaultValue;
		}
		public static void DeleteAll () { Values.Clear (); }
		/// <summary>
		/// Nothing is written to disk until Save is called, while Unity also writes the values when
		/// the application quits.
		/// </summary>
		public static void Save ()
		{
			Directory.CreateDirectory (Folder);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (Values));
		}
	}
}
