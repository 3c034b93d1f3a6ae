using UnityEngine;

namespace Assets.Scripts.Core
{
	/// <summary>
	/// A level object a character interacts with: where it stands to do it, which way it faces (NaN
	/// keeps its facing), and the interaction itself, which answers whether it was accepted.
	/// </summary>
	public interface IInteract
	{
		InteractionClasses Class { get; }

		bool Interact(object parameter);
		Transform GetInteractionTransform(Vector3 from);
		float GetInteractionDirection(Vector3 from);
	}
}
