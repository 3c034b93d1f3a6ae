using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// A ladder that Mini climbs between its children "Bot" and "Top"; while not IsClimbable it
/// refuses the climb.
/// </summary>
public class LadderController : MonoBehaviour, IInteract
{
			public bool IsClimbable = true;

			public InteractionClasses Class
			{
						get { return InteractionClasses.Ladder; }
			}

			public Vector3 Bot
			{
						get { return transform.FindChild("Bot").position; }
			}

			public Vector3 Top
			{
						get { return transform.FindChild("Top").position; }
			}

			public bool Interact(object parameter)
			{
						return IsClimbable;
			}

			public Transform GetInteractionTransform(Vector3 from)
			{
						return transform.FindChild("Bot");
			}

			public float GetInteractionDirection(Vector3 from)
			{
						return float.NaN;
			}
}
