// Stand-in for the Unity engine's ScreenOrientation: the orientations the scripts use (Unity's values).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		AutoRotation = 5
	}
}
