// Stand-in for the Unity engine's RangeAttribute: marks a number field's inspector range; no effect here.
namespace UnityEngine
{
	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
