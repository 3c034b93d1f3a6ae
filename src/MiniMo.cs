/*
 * Mini and Mo grouped together with only Ungroup; its ungroup button answers exactly the combined
 * Mini | Mo weight.
 */
using Assets.Scripts.Model;

public class MiniMo : GroupedCharacter
{
			Skill[] skills = new [] {Skill.Ungroup};
			public MiniMo ()
			{
			}

			public override Weights Weight
			{
						get
						{						
									return (Weights.Mini | Weights.Mo);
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
