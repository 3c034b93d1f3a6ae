/*
 * Walks a character along x toward a destination, then either hands over to NextState or resets
 * the character. Begin runs only once per start; it faces the destination, pushes a
 * CharacterTurning state when the facing flips, and seeds the progress tracking. Update folds any
 * applied force into the step and gives up when forward progress stalls for two frames. Reset
 * clears the started flag so that Begin can run again.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class CharacterWalking : IState, ICharacterState
	{
		public ICharacterState NextState { get; private set; }
		public bool IsInterruptable { get; set; }

		public Vector3 Destination
		{
			get { return destination; }
			set { destination = value; }
		}

		private Vector3 destination;
		private Character character;
		
		private float maxPosition;
		private int count;
		private bool started;
		private Transform parent;
		private int swapParent;
		private bool resetOnGiveup;
		private float lastForce;

		public CharacterWalking(Character c,
            Vector3 dest,
			ICharacterState nextState = null,
			bool isInterruptable = true,
			bool resetOnGiveup = false)
		{
			destination = new Vector3(dest.x, dest.y, c.Z);
			character = c;
			NextState = nextState;
			this.resetOnGiveup = resetOnGiveup;
			IsInterruptable = isInterruptable;
		}

		public void Update ()
		{
			// The destination counts as reached when the character is at or past it in its facing
			// direction, so overshooting still ends the walk.
			if ((character.X - destination.x) * character.Direction >= 0 ) {
				if (NextState != null) {
					IsInterruptable = true;
					character.SetState (NextState, false);
				}
				else
					character.ResetState ();
				
				return;
			}

			character.PlayAnimation ("Anda");

			Vector3 d = destination - character.Position;
			Vector3 dPlus = Vector3.right * Mathf.Sign(d.x);
			float walk = character.Speed * Time.deltaTime;
			var force = character.ForceApplied * Time.deltaTime;
			var forceSign = Mathf.Sign(force);

			// A force pushing against the walk: with no such force last frame, the walk gives up
			// at once; otherwise the push is raised to at least 1.2 times the step, so it always
			// beats the walk.
			if (force != 0 && forceSign != dPlus.x)
			{
				if (lastForce == 0)
				{
					GiveUp();
					return;
				}
				var forceAbs = Mathf.Abs(force);
				force = Mathf.Max(forceAbs, walk * 1.2f) * forceSign;
			}
			var xChanged = dPlus * walk + new Vector3(force, 0);

			character.Translate(xChanged);

			var parent = character.Parent;
			if (parent != this.parent)
			{
				// Each parent change adds 5 to swapParent, and each frame of forward progress
				// takes 1 off, never going below zero.
				swapParent += 5;
				this.parent = parent;
			}
			// Not moving past the best position reached so far counts as a stalled frame, and two
			// in a row trigger GiveUp.
			if ((character.X - maxPosition) * character.Direction <= 0 )
				count++;
			else
			{
				count = 0;
				swapParent--;
				if (swapParent < 0) swapParent = 0;
			}

			if (count >= 2)
			{
				
				GiveUp();
				return;
			}
			
			// The best position is kept per direction, then shifted by this frame's force so that
			// being carried does not look like progress.
			maxPosition = character.Direction > 0 ? Mathf.Max (character.X, maxPosition) : Mathf.Min (character.X, maxPosition);

			maxPosition += force;
			lastForce = force;
		}

		private void GiveUp()
		{
			Debug.Log ("giveup");
			if (NextState != null)
			{
				// With resetOnGiveup set, a failed walk skips NextState and resets the character
				// instead.
				if (resetOnGiveup)
					character.ResetState();
				else
					character.SetState (NextState, false);
			}
			else
				character.ResetState ();
		}

		public void Reset ()
		{
			started = false;
			Begin ();
		}

		public void Begin ()
		{
			if (started) return;

			started = true;

			Vector3 d;
			Vector3 dPlus;

			d = destination - character.Position;
			dPlus = Vector3.right * Mathf.Sign (d.x);
			var oldDir = character.Direction;
			character.Direction = dPlus.x;
			// The turn is pushed on top of this state, so the walk resumes once CharacterTurning
			// pops itself.
			if (character.Direction != oldDir)
			{
				character.PushState(new CharacterTurning(character), false);
			}

			maxPosition = character.X;
			// Seeding lastForce lets a force already present at the start be treated as ongoing
			// rather than as a new push that causes a give-up.
			lastForce = character.ForceApplied * Time.deltaTime;
			character.UseGravity = true;
		}

		public void End ()
		{
		}
	}
}
