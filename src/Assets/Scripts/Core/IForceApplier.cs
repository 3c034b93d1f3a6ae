using System;

namespace Assets.Scripts.Core
{
	/// <summary>
	/// A platform that pushes what stands on it along x by Force units a second.
	/// </summary>
	public interface IForceApplier
	{
		float Force { get; }

		event Action<float> ForceChanged;
	}
}
