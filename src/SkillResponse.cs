/*
 * Binds one skill button and its sprite to the weights it answers, and shows, hides, enables or
 * disables that button.
 */
using Assets.Scripts.Model;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class SkillResponse
{
			public SkillResponse(CharacterButtonBase skillButton, params Weights[] responseList)
			{
						SkillButton = skillButton;
						Sprite = skillButton.GetComponent<tk2dBaseSprite>();
						ResponseList = responseList;
			}

			public CharacterButtonBase SkillButton { get; private set; }

			public Weights[] ResponseList { get; private set; }

			public tk2dBaseSprite Sprite { get; private set; }

			public bool RespondTo(Weights weight)
			{
						// Each entry is compared for equality, so a list holding Mini and Ini does
						// not match Mini | Ini.
						return ResponseList.Contains(weight);
			}

			public void SetSkillButtonActive(bool val, bool? disabled = null)
			{
						// The active state changes only when it differs, and localPosition is
						// zeroed during SetActive and then restored.
						if (SkillButton.gameObject.activeSelf != val)
						{
									//fix to know animation bug
									var tmp = SkillButton.transform.localPosition;
									SkillButton.transform.localPosition = Vector3.zero;
									SkillButton.gameObject.SetActive(val);
									SkillButton.transform.localPosition = tmp;
						}
						// Null leaves IsEnabled unchanged; true disables the button and false
						// enables it.
						if (disabled != null)
						{
									SkillButton.IsEnabled = !disabled.Value;
						}
			}
}
