// Stand-in for Unity's Resources (engine not available here): textures from <data>/<path>.png,
// a blank placeholder texture when the file is missing; sounds are not kept here, so an AudioClip
// is a blank placeholder clip named after the path.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			Texture2D texture = new Texture2D(2, 2);
			texture.name = Path.GetFileName(path);
			string file = Path.Combine(Application.streamingAssetsPath, path + ".png");
			if (File.Exists(file))
			{
				texture.LoadImage(File.ReadAllBytes(file));
			}
			return texture;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(AudioClip))
			{
				return (T)(Object)new AudioClip(Path.GetFileName(path));
			}
			return Load(path) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
