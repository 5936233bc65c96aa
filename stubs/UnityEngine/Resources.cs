// Stand-in for the Unity engine (nothing is drawn).
// Resources.Load(path, type) reads the folder Resources/ beside the running assembly (AppContext.BaseDirectory/Resources;
// the build copies src/Resources/** there). It takes the first file, in ordinal order of relative paths, whose relative path
// ('/'-separated) without its last extension equals `path`: "TGtext" finds TGtext.txt, "Blend.atlas" finds Blend.atlas.txt.
// A TextAsset gets the file's text (UTF-8) and bytes; a Material is a new Material named after the path's last part (the
// file is only a placeholder); any other type gives null. The same path and type give the same object each time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
			string file = FindFile(path);
			if (file == null) return null;
			Object result = null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(TextAsset))
			{
				byte[] bytes = File.ReadAllBytes(file);
				result = new TextAsset(File.ReadAllText(file), bytes);
			}
			else if (systemTypeInstance == typeof(Material)) result = new Material();
			if (result != null) { result.name = name; s_Cache[key] = result; }
			return result;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
			{
				string rel = Path.GetRelativePath(dir, f).Replace('\\', '/');
				int dot = rel.LastIndexOf('.');
				if (dot > rel.LastIndexOf('/')) rel = rel.Substring(0, dot);
				if (rel == path) return f;
			}
			return null;
		}
	}
}
