/*
 * Mini and Ini grouped together, with Ungroup and ClimbMo skills; only the ungroup button is
 * wired, and it answers the combined Mini | Ini weight.
 */
using Assets.Scripts.Model;
using UnityEngine;

public class MiniIni : GroupedCharacter
{
			Skill[] skills = new [] {Skill.Ungroup, Skill.ClimbMo};
			public MiniIni()
			{
			}

			public override Weights Weight
			{
						get
						{
									return (Weights.Mini | Weights.Ini);
						}
			}

			public override Skill[] Skills
			{
						get
						{
									return skills;
						}
			}

			#region UI Support
			protected override void setupSkillResponses()
			{
						var ungroup = buttonsContainer.FindChild("UngroupButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.Ungroup] = new SkillResponse(ungroup, Weight);
			}
			#endregion UI
}
