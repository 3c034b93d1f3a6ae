/*
 * Scripts a jump in three steps, advanced by Update: walk along x to the jump point, arc across to
 * the land point, then walk a further WalkDistance before popping itself off the character's state
 * stack. Begin faces the character toward the jump point, raises its z by zOffset and starts the
 * walk clip. All three points are fixed at the character's z when the state is built. MoveForward
 * supplies only the horizontal motion, and Jump derives the vertical arc each frame from
 * horizontal progress.
 */
using Assets.Scripts.Core.StateMachine;
using Greensock.Easing;
using UnityEngine;

namespace Assets.Scripts.Model.Characters.CharacterStates {
	public class CharacterJumping: IState, ICharacterState {
		public const float WalkDistance = 30f;
		private Vector3 landPoint;
		private Vector3 jumpPoint;
		private Vector3 endPoint;
		private Character character;

		private enum Step {
			WalkingToJumpPoint,
			Jumping,
			WalkingFromLandPoint
		}
		private Step step;

		private float jumpDistance;
		private float baseY;
		private string animation;
		private float zOffset;
		private bool fixedZOffset;
		private float jumpOffset;
		private float jumpSpeed;
		private float jumpHeight;
		/// <summary>
		/// Shared by every jump and read only through getRatio, which maps horizontal progress to a
		/// height factor.
		/// </summary>
		private static CustomBounceIn parabolicBounce = new CustomBounceIn(1,1,1,1,1,1);


		public CharacterJumping (
			Character character,
			Vector3 jumpPoint, 
			Vector3 landPoint, 
			string animation, 
			float jumpSpeed = float.NaN,
			float jumpOffset = 0, 
			float zOffset = 0,
			float jumpHeight = 70,
			ICharacterState nextState = null)
		{
			// NaN is the "not given" marker, so the airborne speed falls back to the character's
			// walking speed.
			this.jumpSpeed = float.IsNaN (jumpSpeed) ? character.Speed : jumpSpeed;
			this.jumpOffset = jumpOffset;
			this.zOffset = zOffset;

			this.animation = animation;
			this.jumpPoint = new Vector3 (jumpPoint.x, jumpPoint.y, character.Z);
			this.landPoint = new Vector3 (landPoint.x, landPoint.y, character.Z);
			this.character = character;
			this.jumpHeight = jumpHeight;

			IsInterruptable = false;

			// A zero zOffset means the depth set in Begin is already final; otherwise Jump lowers
			// z once, after the halfway point.
			fixedZOffset = zOffset == 0;

			// The arc is drawn over the midpoint height; for example, a jump y of 100 and a land y
			// of 140 give a baseY of 120.
			baseY = (landPoint.y + jumpPoint.y) / 2;
			jumpDistance = Mathf.Abs (jumpPoint.x - landPoint.x);
			// Walks on in the jump's direction; for example, jumping right to land x 500 gives an end
			// x of 530.
			endPoint = this.landPoint + new Vector3 (WalkDistance * Mathf.Sign (landPoint.x - jumpPoint.x), 0, 0);

			step = Step.WalkingToJumpPoint;
		}


		public bool IsInterruptable { get; private set; }

		public void Update ()
		{
			switch (step) {
			case Step.WalkingToJumpPoint:
				WalkToJumpPoint ();
				break;
			case Step.Jumping:
				Jump ();
				break;
			case Step.WalkingFromLandPoint:
				WalkFromLandPoint ();
				break;
			}
		}

		protected void WalkToJumpPoint ()
		{
			// Walking uses the character's speed, while the jump itself uses jumpSpeed.
			MoveForward (jumpPoint, character.Speed);	

			// This exact match works because MoveForward clamps the last step to the remaining
			// distance, so X lands on the target.
			if (Mathf.Approximately (character.X, jumpPoint.x)) {
				Vector3 d = landPoint - jumpPoint;
				Vector3 dplus = Vector3.right * Mathf.Sign (d.x);
				character.Direction = dplus.x;
				step = Step.Jumping;
				character.PlayAnimation (animation);
				AudioController.Play ("Jump");
			}
		}

		protected void Jump ()
		{	
			MoveForward (landPoint, jumpSpeed);

			// Progress across the gap, shifted by jumpOffset: with a jump x of 100, a land x of
			// 300 and the character at 150, the ratio is 0.25 plus jumpOffset.
			float ratio = Mathf.Abs (character.X - jumpPoint.x) / jumpDistance + jumpOffset;
			// Past halfway the extra zOffset from Begin is dropped, and z becomes 70 plus the
			// weight value, which is the same depth used without an offset.
			if ( ! fixedZOffset  &&  ratio > 0.5 ) {
				Vector3 pos = character.Position;
				pos.z = 70 + (int) character.Weight;
				character.Position = pos;
				fixedZOffset = true;
			}

			float h = (float)parabolicBounce.getRatio (ratio);
			// A non-finite height, which can follow from a zero jumpDistance in the ratio above,
			// is flattened to zero so the character stays on baseY.
			if (float.IsNaN (h) || float.IsInfinity (h)) {
				h = 0;
			}
			// The translation sets Y to baseY plus h times jumpHeight, whatever Y was before; with
			// h at 0.5 and the default height of 70, the character sits 35 above baseY.
			character.Translate (new Vector3 (0, baseY - character.Y + h * jumpHeight));

			if (Mathf.Approximately (character.X, landPoint.x)) {
				step = Step.WalkingFromLandPoint;
				character.PlayAnimation ("Anda");
			}
		}

		protected void WalkFromLandPoint ()
		{
			MoveForward (endPoint, character.Speed);

			if (Mathf.Approximately (character.X, endPoint.x)) {
				IsInterruptable = true;

				// The state is popped rather than replaced, so the character returns to whatever
				// state was under it on the stack.
				character.PopState ();
			}
		}

		protected void MoveForward (Vector3 to, float speed) 
		{
			Vector3 d = to - character.Position;
			Vector3 dplus = Vector3.right * Mathf.Sign (d.x);	

			float walk = speed * Time.deltaTime;
			// d.x times dplus.x is the absolute remaining distance, so the step never overshoots;
			// at a speed of 100 and a frame of 0.02 s the step is 2, cut to 1.5 when only 1.5
			// remains.
			if (walk > d.x * dplus.x) {
				walk = d.x * dplus.x;
			}

			character.Translate (dplus * walk);
		}


		public void Begin ()
		{
			Vector3 d = jumpPoint - character.Position;
			Vector3 dplus = Vector3.right * Mathf.Sign (d.x);
			character.Direction = dplus.x;

			Vector3 pos = character.Position;
			// Depth is 70 plus the weight value plus zOffset; Jump later removes the offset.
			pos.z = 70 + (int) character.Weight + zOffset;
			character.Position = pos;

			character.PlayAnimation ("Anda");
		}

		public void End ()
		{
		}
	}
}
