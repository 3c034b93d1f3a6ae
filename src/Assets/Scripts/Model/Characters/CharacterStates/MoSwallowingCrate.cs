/*
 * Has a character swallow a crate through an interactable. The constructor takes the interaction
 * transform and direction from the character's position, and a NaN direction keeps the current
 * facing. Begin ends the state straight away when the character is more than 10 units off in x or
 * 20 in y. Otherwise it plays the swallow sound and the "EngoleCaixa" clip, faces the chosen
 * direction and calls Interact with the character's position. Clip completion resets the state,
 * and each Update pins x to the interaction point.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class MoSwallowingCrate : IState, ICharacterState
	{
		private Character character;
		private IInteract interact;
		private Transform interactionTransform;
		private float direction;
		private float x;

		public MoSwallowingCrate(Character c, IInteract i)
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

		/// <summary>
		/// World x is held on the interaction point for the whole swallow.
		/// </summary>
		public void Update()
		{
			var position = character.transform.position;
			position.x = x;
			character.transform.position = position;
		}

		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator = null, tk2dSpriteAnimationClip tk2DSpriteAnimationClip = null)
		{
			IsInterruptable = true;
			character.ResetState();
		}

		public void Begin()
		{
			if (Mathf.Abs(interactionTransform.position.x - character.X) > 10)
			{
				onComplete();
				return;
			}
			// This check uses the pivot height with no offset, unlike the hand switch.
			if (Mathf.Abs(interactionTransform.position.y - character.Y) > 20)
			{
				onComplete();
				return;
			}

			AudioController.Play("Swallow");
			character.PlayAnimation("EngoleCaixa", onComplete);
			character.Direction = direction;
			interact.Interact(character.Position);
		}

		public void End()
		{
		}
	}
}
