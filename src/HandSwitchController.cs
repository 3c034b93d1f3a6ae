using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// A hand switch that Mini turns standing at one of its children, the one nearest to her, facing
/// the switch; turning it runs the first ICommand on TargetCommand.
/// </summary>
public class HandSwitchController : MonoBehaviour, IInteract
{
			public Transform TargetCommand;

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
						return transform.Cast<Transform>().OrderBy(t => Mathf.Abs(t.position.x - from.x)).First();
			}

			public float GetInteractionDirection(Vector3 from)
			{
						return Mathf.Sign(transform.position.x - GetInteractionTransform(from).position.x);
			}
}
