using System.Collections.Generic;

namespace Greensock.Core
{
	/// <summary>
	/// Helpers for the string-keyed dictionaries that carry tween vars and command arguments.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// The value under key, or defaultValue when the key is missing.
		/// </summary>
		public static object GetIfContains(this IDictionary<string, object> dict, string key, object defaultValue)
		{
			object value;
			return dict.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Removes every key given; missing keys are skipped.
		/// </summary>
		public static void RemoveRange(this IDictionary<string, object> dict, IEnumerable<string> keys)
		{
			foreach (var key in keys)
			{
				dict.Remove(key);
			}
		}
	}
}
