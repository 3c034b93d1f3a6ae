// Stand-in for the Unity engine's TextAsset: a named text file, as returned by Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) => this.text = text;

		public string text { get; private set; }

		public override string ToString() => text;
	}
}
