/*
 * Character that holds a swallowed character and a launch distance, with Swallow and Spit skills.
 * Changing LaunchDistance raises OnSkillSetChanged so the buttons refresh, and the kick button's
 * enabled state reads that distance. Reset clears the swallowed character and state, then zeroes
 * the distance, which disables the kick button again.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;

class FatMo : Character
{
			float _launchDistance;
			Skill[] skills = new[] { Skill.Swallow, Skill.Spit };
			public FatMo()
			{
			}

			public Character SwallowedChar { get; set; }

			public float LaunchDistance
			{
						get
						{
									return _launchDistance;
						}
						set
						{
									// Equal values return early, so OnSkillSetChanged fires only
									// on a real change; setting 0 when it is already 0 raises
									// nothing.
									if (value == _launchDistance)
												return;
									_launchDistance = value;
									OnSkillSetChanged();
						}
			}

			public override Weights Weight
			{
						get
						{
									return Weights.FatMo;
						}
			}

			public override bool Ungrouping
			{
						get
						{
									// Also counts as ungrouping while the current state is
									// FatMoSpitting, not only when the base reports it.
									return base.Ungrouping || CurrentStateType == typeof(FatMoSpitting);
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
						// The KickButton child is bound to Skill.KickFatMo and answers Ini; the
						// SpitButton child is bound to Skill.Spit and answers this character's own
						// weight.
						var spit = buttonsContainer.FindChild("KickButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.KickFatMo] = new SkillResponse(spit, Weights.Ini);
						var swallow = buttonsContainer.FindChild("SpitButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.Spit] = new SkillResponse(swallow, Weight);
			}

			public void Reset()
			{
						SwallowedChar = null;
						ResetState();
						LaunchDistance = 0;
			}

			public override void ActivateSkillButton(Skill skill)
			{
						// The kick button is always shown, but it is disabled while LaunchDistance
						// is 0.
						if (skill == Skill.KickFatMo)
						{
									var active = LaunchDistance == 0;
									skillResponses[skill].SetSkillButtonActive(true, active);
						} else
						{
									base.ActivateSkillButton(skill);
						}
			}
}
