/*
 * Single character with kick, climb and hand-giving skills, whose actions are started by pushing
 * or setting states. Kick and GimmeAHand both walk Ini to a spot beside the target and give
 * CharacterWalking an end state, so the action runs once the walk arrives. Select also runs an
 * ICommand found on TargetCommand, if there is one.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using System;
using System.Linq;
using UnityEngine;

public class Ini : Character
{
			public Transform TargetCommand;
			Skill[] skills = new[] { Skill.KickFatMo, Skill.ClimbMo, Skill.GimmeAHand };
			public Ini()
			{
			}

			public override Weights Weight
			{
						get
						{
									return Weights.Ini;
						}
			}

			public override Skill[] Skills
			{
						get
						{
									return skills;
						}
			}

			protected override void setupSkillResponses()
			{
						var command = buttonsContainer.FindChild("GroupButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.ClimbIni] = new SkillResponse(command, Weights.Mini);
			}

			#region actions
			public virtual void HandleJump(Vector3 from, Vector3 to)
			{
						var walking = PeekState() as CharacterWalking;
						if (walking != null)

						{
									// Skips the jump when its target is more than 100 units above
									// the current walk destination: destination y 0 and to.y 150
									// gives 0 < 50, so no jump is pushed.
									if (walking.Destination.y < to.y - 100)
												return;
						}

						// Uses PushState, while the other actions here use SetState.
						PushState(new CharacterJumping(this, from, to, "Pula01"), false);
			}

			public override void Select()
			{
						base.Select();

						if (TargetCommand == null)
									return;

						var components = TargetCommand.GetComponents<MonoBehaviour>();
						// Takes the first MonoBehaviour on TargetCommand that implements ICommand;
						// if none does, nothing runs.
						var command = components.FirstOrDefault(b => b is ICommand) as ICommand;
						if (command == null)
									return;

						command.Execute(null);
			}

			public override void HandleJailRelease()
			{
						// The landing point is 100 units ahead along Direction, and ResetState
						// runs before the jump is pushed.
						var target = Position + Vector3.right * Direction * 100;
						ResetState();
						PushState(new CharacterJumping(this, Position, target, "Pula01"), false);
			}

			public override void Kick(Character target)
			{
						if (target.Weight != Weights.FatMo)
									throw new Exception("Ação de chutar inválida");

						var targetPosition = target.Position + target.Offset;
						// Stops 1.6 target widths away on Ini's side: target X 10, Ini X 0 and
						// width 5 give sign -1, so x shifts by -8.
						targetPosition.x += 1.6f * target.Width * Mathf.Sign(X - target.X);
						var end = new IniKickingFatMo(this, target, targetPosition);
						SetState(new CharacterWalking(this, targetPosition, end), false);
			}

			public void GimmeAHand(Mini mini)
			{
						var targetPosition = mini.Position + mini.Offset;
						// Uses the same placement rule as Kick, measured from the Mini.
						targetPosition.x += 1.6f * mini.Width * Mathf.Sign(X - mini.X);
						var end = new IniOnGimmeAHand(this, mini, targetPosition);
						SetState(new CharacterWalking(this, targetPosition, end), false);
			}
			#endregion
}
