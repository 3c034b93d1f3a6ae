// Stand-in for the Unity engine's KeyCode: the keys the scripts read (Unity's values).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
