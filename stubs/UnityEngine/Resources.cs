// Stand-in for the Unity engine's Resources: loads text files from the "Resources" folder beside the running assembly.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// The file named path, or path plus one extension, under AppContext.BaseDirectory/Resources;
		/// null when none. Only text assets exist here (the callers ask for TextAsset).
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			string file = Path.GetFileName(full);
			if (string.IsNullOrEmpty(file) || !Directory.Exists(dir))
			{
				return null;
			}
			string match = Directory.GetFiles(dir)
				.Where(f =>
				{
					string n = Path.GetFileName(f);
					return n == file || (n.StartsWith(file + ".") && n.IndexOf('.', file.Length + 1) < 0);
				})
				.OrderBy(f => f.Length)
				.FirstOrDefault();
			if (match != null)
			{
				return new TextAsset(File.ReadAllText(match)) { name = file };
			}
			return null;
		}
	}
}
