using System;

namespace Assets.Scripts.Model
{
	/// <summary>
	/// Each hero is a bit; a grouped character weighs the union of its members.
	/// </summary>
	[Flags]
	public enum Weights
	{
		Empty = 0,
		Mini = 1,
		Ini = 2,
		Mo = 4,
		FatMo = 8
	}
}
