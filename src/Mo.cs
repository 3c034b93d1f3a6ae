/*
 * Single character that swallows crates and other characters. Crate interactions and Swallow both
 * set a CharacterWalking state toward a point near the target, carrying the swallowing state to
 * run on arrival. Its group button is bound to ClimbMo and answers Mini, Ini or the pair Mini |
 * Ini.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using System;
using UnityEngine;

public class Mo : Character
{
			Skill[] skills = new[] { Skill.Swallow };
			public Mo()
			{
			}

			public override Weights Weight
			{
						get
						{
									return Weights.Mo;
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
						var climb = buttonsContainer.FindChild("GroupButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						// RespondTo matches values exactly, so the combined pair has to be listed
						// as its own entry.
						skillResponses[Skill.ClimbMo] = new SkillResponse(climb, Weights.Mini, Weights.Ini, Weights.Mini | Weights.Ini);
			}

			protected override bool HandleKnownInteract(IInteract interact)
			{
						if (base.HandleKnownInteract(interact))
									return true;

						switch (interact.Class)
						{
									case InteractionClasses.Crate:
												HandleCrateInteract(interact);
												return true;
						}

						return false;
			}

			#region Actions
			protected void HandleCrateInteract(IInteract interact)
			{
						var end = new MoSwallowingCrate(this, interact);
						SetState(new CharacterWalking(this, interact.GetInteractionTransform(transform.position).position, end), false);
			}

			public override void Swallow(Character target)
			{
						//force cast to int to comparySE enum values (flags)
						if ((int)target.Weight > (int)Weight)
									throw new Exception("Ação de engolir inválida");

						var targetPosition = target.Position;
						// Stops two target widths away on Mo's side; unlike Ini's kick, the
						// target's Offset is not added.
						targetPosition.x += 2 * target.Width * Mathf.Sign(X - target.X);
						var end = new MoSwallowingCharacter(this, target, targetPosition);
						SetState(new CharacterWalking(this, targetPosition, end, true, true), false);
			}
			#endregion
}
