// Stand-in for Unity's Resources (not the real engine): text assets are read from Resources/<path>.xml or .txt next to the program; any other path is an image, given as a blank texture.
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		const int BLANK_TEXTURE_SIZE = 64;

		public static Object Load(string path) {
			foreach (string extension in new[] { ".xml", ".txt" }) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return new Texture2D(BLANK_TEXTURE_SIZE, BLANK_TEXTURE_SIZE) { name = Path.GetFileName(path) };
		}
	}
}
