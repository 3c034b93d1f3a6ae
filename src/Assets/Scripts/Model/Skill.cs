/*
 * Skills a tapped button starts between the selected character and another.
 */
namespace Assets.Scripts.Model
{
	public enum Skill
	{
		ClimbIni,
		ClimbMo,
		ClimbIniMo,
		Swallow,
		GimmeAHand,
		KickFatMo,
		Spit,
		Ungroup
	}
}
