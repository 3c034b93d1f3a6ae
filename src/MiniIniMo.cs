/*
 * Group of all three characters whose only skill is Ungroup; its ungroup button answers exactly
 * the combined Mini | Ini | Mo weight.
 */
using Assets.Scripts.Model;

public class MiniIniMo : GroupedCharacter
{
			Skill[] skills = new [] {Skill.Ungroup};
			public MiniIniMo()
			{
			}

			public override Weights Weight
			{
						get
						{
									return (Weights.Mini | Weights.Ini | Weights.Mo);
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
			}
}
