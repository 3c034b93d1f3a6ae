// Stand-in for the Unity engine's GUIText: holds a text; draws nothing.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
