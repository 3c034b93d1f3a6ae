// Stand-in for the Unity engine's RigidbodyConstraints: the axis the scripts freeze.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionY = 4
	}
}
