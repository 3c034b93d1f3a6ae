/*
 * Moves a character up or down a ladder between bot and top and then sets it to NextState, which
 * defaults to standing still. Begin picks the direction from which end the character's offset
 * point is within 20 units of, and it hands over straight away when the character is not near
 * either end or more than 20 off in x. During the climb Y is frozen on the rigidbody and motion
 * comes only from Translate, and both reaching the destination and End remove that freeze.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	public class MiniClimbing: IState, ICharacterState
	{
		public ICharacterState NextState { get; set; }

		public bool IsInterruptable { get; private set; }
		private Vector3 top, bot, dest, endPoint;
		private Vector3 climbDirection;
		private Character character;
		private RigidbodyConstraints defaultConstraints;

		public MiniClimbing (
			Character character, 
			Vector3 bot, 
			Vector3 top,
			ICharacterState nextState = null)
		{
			this.bot = new Vector3 (bot.x, bot.y, character.Z);
			this.top = new Vector3(top.x, top.y, character.Z);
			this.character = character;
			NextState = nextState ?? new CharacterStandingStill(character);
			// The constraints in place at construction are kept so that only the Y freeze is added
			// and removed.
			defaultConstraints = character.rigidbody.constraints;
		}

		public void Update ()
		{
			MoveUpDown (dest);	

			// The climb ends when the offset point reaches the destination y, which MoveUpDown
			// makes exact by clamping the last step.
			if (Mathf.Approximately (character.Y + character.Offset.y, dest.y)) {
				IsInterruptable = true;
				character.rigidbody.constraints = defaultConstraints & ~RigidbodyConstraints.FreezePositionY;
				character.SetState(NextState, false);
			}

		}

		protected void MoveUpDown(Vector3 to) 
		{
			Vector3 d = to - (character.Position + character.Offset);

			float walk = character.Speed * Time.deltaTime;

			// climbDirection.y is plus or minus 1, so this product is the remaining distance along
			// the climb; with 3 units left and a step of 5, the step becomes 3.
			if (walk > d.y * climbDirection.y) {
				walk = d.y * climbDirection.y;
			}
			character.Translate(climbDirection * walk);
		}

		public void Begin ()
		{
			// Leavable until the climb starts, so that a skipped climb can hand over to NextState.
			IsInterruptable = true;
			var charPos = character.Position;
			charPos.y += character.Offset.y;
			if (System.Math.Abs (charPos.x - bot.x) > 20) {
				character.SetState(NextState, false);
				return;
			}

			// The bottom is checked first, so on a ladder shorter than 20 units the character
			// always climbs up.
			if (System.Math.Abs (charPos.y - bot.y) < 20) {
				climbDirection = Vector3.up;
				dest = top;
			} else if (System.Math.Abs (charPos.y - top.y) < 20) {
				climbDirection = Vector3.down;
				dest = bot;
			} else {
				character.SetState(NextState, false);
				return;
			}
			
			IsInterruptable = false;
			character.PlayAnimation ("Escada");
			// Freezing Y stops physics from pulling the character off the ladder while Translate
			// moves it.
			character.rigidbody.constraints = defaultConstraints | RigidbodyConstraints.FreezePositionY;
		}

		public void End ()
		{
			character.rigidbody.constraints = defaultConstraints & ~RigidbodyConstraints.FreezePositionY;
		}
	}
}
