using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// A hand switch that Mini turns standing at its position, facing Direction; turning it runs the
/// first ICommand on TargetCommand.
/// </summary>
public class HandSwitchController : MonoBehaviour, IInteract
{
			public Transform TargetCommand;
			public float Direction = 1;

			public InteractionClasses Class
			{
						get { return InteractionClasses.HandSwitch; }
			}

			public bool Interact(object parameter)
			{
						if (TargetCommand == null)
									return true;

						var command = TargetCommand.GetComponents<MonoBehaviour>().FirstOrDefault(b => b is ICommand) as ICommand;
						if (command != null)
									command.Execute(null);
						return true;
			}

			public Transform GetInteractionTransform(Vector3 from)
			{
						return transform;
			}

			public float GetInteractionDirection(Vector3 from)
			{
						return Direction;
			}
}
