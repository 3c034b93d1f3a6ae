/*
 * Smallest single character, which climbs ladders, works hand switches, gets launched and gives
 * Ini a hand. Interactions are offered to the base class first and then matched on HandSwitch or
 * Ladder. Each match becomes a CharacterWalking state toward the interaction point, with the
 * follow-up action as its end state. CanGiveAHand decides whether the GimmeAHand button is
 * enabled.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using System.Linq;
using UnityEngine;

public class Mini : Character
{
			Skill[] skills = new[] { Skill.ClimbIni, Skill.ClimbMo, Skill.ClimbIniMo };
			public Mini()
			{
			}

			public override Weights Weight
			{
						get
						{
									return Weights.Mini;
						}
			}

			public bool CanGiveAHand { get; set; }

			public float GimmmeAHandDirection { get; set; }

			public override Skill[] Skills
			{
						get
						{
									return skills;
						}
			}

			#region UI support
			protected override void setupSkillResponses()
			{
						var swallow = buttonsContainer.FindChild("SwallowButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.Swallow] = new SkillResponse(swallow, Weights.Mo);
						var gimmeAHand = buttonsContainer.FindChild("GimmeAHandButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.GimmeAHand] = new SkillResponse(gimmeAHand, Weights.Ini);
			}
			#endregion

			protected override bool HandleKnownInteract(IInteract interact)
			{
						// The base handling wins, so only interactions it rejects reach the
						// Mini-specific classes, and unknown classes return false.
						if (base.HandleKnownInteract(interact))
									return true;

						switch (interact.Class)
						{
									case InteractionClasses.HandSwitch:
												HandleHandSwitchInteract(interact);
												return true;
									case InteractionClasses.Ladder:
												HandleLadderInteract(interact);
												return true;
						}

						return false;
			}

			#region actions
			public virtual void HandleLadderInteract(IInteract interact)
			{
						var walking = PeekState() as CharacterWalking;
						var ladder = interact as LadderController;
						ICharacterState state = null;
						// If the ladder refuses, the end state stays null, so Mini still walks to
						// the ladder bottom but does not climb.
						if (ladder.Interact(null))
									state = new MiniClimbing(this, ladder.Bot, ladder.Top);
						SetState(new CharacterWalking(this, ladder.Bot, state), false);
			}

			protected void HandleHandSwitchInteract(IInteract interact)
			{
						var end = new MiniActivatingHandSwitch(this, interact);
						// Walks to the transform the interaction picks for Mini's current
						// position, then runs MiniActivatingHandSwitch.
						SetState(new CharacterWalking(this, interact.GetInteractionTransform(transform.position).position, end), false);
			}

			public void HandleLaunch(Vector3 from, Vector3 to)
			{
						// Moves the landing point 30 units right before the jump state is built.
						to.x += 30;
						SetState(new CharacterJumping(this, from, to, "Lanca", 500, 0.15F, 8, 100), false);
			}

			public void StandToGiveAHand(Ini ini)
			{
						// Gives CharacterStandingToGroup the IniOnGimmeAHand type and a
						// MiniGivingAHand follow-up state.
						SetState(new CharacterStandingToGroup(this, ini, typeof(IniOnGimmeAHand), new MiniGivingAHand(this, ini)), false);
			}
			#endregion

			#region IUIResponder implementation
			public override void ActivateSkillButton(Skill skill)
			{
						// The GimmeAHand button is always shown, and it is disabled while
						// CanGiveAHand is false.
						if (skill == Skill.GimmeAHand)
									skillResponses[skill].SetSkillButtonActive(true, !CanGiveAHand);
						else
									base.ActivateSkillButton(skill);
			}
			#endregion
}
