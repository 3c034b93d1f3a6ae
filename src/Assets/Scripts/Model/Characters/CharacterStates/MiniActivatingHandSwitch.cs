/*
 * Has a character work a switch it can interact with. The constructor looks up the interaction
 * transform and direction from the character's position, and a NaN direction keeps the current
 * facing. Begin ends the state straight away if the character is more than 10 units off in x or
 * more than 30 off in y. When Interact reports failure, the character walks to the object instead,
 * and otherwise the "UsaManivela" clip plays and completion resets the state. Each Update pins x
 * to the switch.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class MiniActivatingHandSwitch : IState, ICharacterState
	{
		private Character character;
		private IInteract interact;
		private Transform interactionTransform;
		private float direction;
		private float x;

		public MiniActivatingHandSwitch(Character c, IInteract i)
		{
			IsInterruptable = false;
            character = c;
			interact = i;
			interactionTransform = i.GetInteractionTransform(c.transform.position);
			x = interactionTransform.position.x;
			var dir = i.GetInteractionDirection(c.transform.position);
			direction = float.IsNaN(dir) ? c.Direction : dir;
		}

		public bool IsInterruptable { get; private set; }

		public void Update()
		{
			// The world x is forced to the switch's x every frame for as long as the state lasts.
			var position = character.transform.position;
			position.x = x;
			character.transform.position = position;
		}

		public void Begin()
		{
			if (Mathf.Abs(interactionTransform.position.x - character.X) > 10)
			{
				onComplete();
				return;
			}
			// The vertical check uses the character's offset point, not its pivot.
			if (Mathf.Abs(interactionTransform.position.y - character.Y - character.Offset.y) > 30)
			{
				onComplete();
				return;
			}

			if ( !interact.Interact(null) )
			{
				var monoBeh = interact as MonoBehaviour;
				IsInterruptable = true;
				// The walk is toward the object's own transform, not toward the interaction
				// transform.
				character.SetState(new CharacterWalking(character, monoBeh.transform.position), false);
				return;
			}
			character.PlayAnimation("UsaManivela", onComplete);
			character.Direction = direction;
		}
		
		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator = null, tk2dSpriteAnimationClip tk2DSpriteAnimationClip = null)
		{
			IsInterruptable = true;
			character.ResetState();
		}

		public void End()
		{
		}
	}
}
