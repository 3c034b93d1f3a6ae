/*
 * Ini and Mo grouped together, with the Ungroup skill. Its ungroup button answers the combined Ini
 * | Mo weight, and its group button is bound to ClimbIniMo and answers Mini.
 */
using Assets.Scripts.Model;
using UnityEngine;

public class IniMo : GroupedCharacter
{
			Skill[] skills = new[] { Skill.Ungroup};
			public IniMo()
			{
			}

			public override Weights Weight
			{
						get
						{
									return (Weights.Ini | Weights.Mo);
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
						var ungroup = buttonsContainer.FindChild("UngroupButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.Ungroup] = new SkillResponse(ungroup, Weight);
						var climb = buttonsContainer.FindChild("GroupButton").GetComponent<CharacterButtonBase>() as CharacterButtonBase;
						skillResponses[Skill.ClimbIniMo] = new SkillResponse(climb, Weights.Mini);
			}
}
