using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;

/// <summary>
/// Knows the level's characters, active or not, and the selected one; starts the skills that the
/// player taps and finishes them once their characters reach CharacterDoneGrouping.
/// </summary>
public class CharactersController : MonoBehaviour
{
			/// <summary>
			/// Every character of the level, the inactive grouped ones too.
			/// </summary>
			public Character[] Characters;

			private readonly List<PendingAction> pending = new List<PendingAction>();

			public Character Selected { get; private set; }

			public IEnumerable<Character> ActiveCharacters
			{
						get { return Characters.Where(c => c != null && c.IsActive); }
			}

			/// <summary>
			/// The character whose Weight is exactly that.
			/// </summary>
			public Character Get(Weights weights)
			{
						return Characters.FirstOrDefault(c => c.Weight == weights);
			}

			public void Select(Character character)
			{
						Selected = character;
						character.Select();
						OnCharacterSkillSetChanged();
			}

			/// <summary>
			/// Shows, on each active character, the buttons that answer the selected character's
			/// skills, and hides the others.
			/// </summary>
			public void OnCharacterSkillSetChanged()
			{
						var skillManager = Managers.Get<ControllerManager>().Skill;
						foreach (var character in ActiveCharacters)
						{
									foreach (var response in character.SkillResponses)
									{
												var show = Selected != null
													&& Selected.Skills.Contains(response.Key)
													&& response.Value.RespondTo(Selected.Weight)
													&& skillManager.IsEnabled(response.Key)
													&& Selected.EnableSkills
													&& character.EnableSkills;
												if (show)
															character.ActivateSkillButton(response.Key);
												else
															response.Value.SetSkillButtonActive(false);
									}
						}
			}

			/// <summary>
			/// Starts the skill of the tapped button between the selected character and the
			/// button's character.
			/// </summary>
			public void StartSkill(CharacterButtonBase button)
			{
						var target = button.Character;
						var owner = Selected;
						if (owner == null || !button.IsEnabled)
									return;
						var skill = target.SkillResponses.First(r => r.Value.SkillButton == button).Key;
						var targetPosition = target.Position;

						switch (skill)
						{
									case Skill.Swallow:
												Wait(target, owner, typeof(MoSwallowingCharacter));
												owner.Swallow(target);
												Track(() => Group(owner, target, targetPosition), owner, target);
												break;
									case Skill.KickFatMo:
												Wait(target, owner, typeof(IniKickingFatMo));
												owner.Kick(target);
												Track(() => { owner.ResetState(); Release((FatMo)target); }, owner, target);
												break;
									case Skill.GimmeAHand:
												var mini = (Mini)target;
												var ini = (Ini)owner;
												mini.StandToGiveAHand(ini);
												ini.GimmeAHand(mini);
												Track(() => Stand(ini, mini), ini, mini);
												break;
									case Skill.ClimbIni:
									case Skill.ClimbMo:
									case Skill.ClimbIniMo:
												var grouped = Get(owner.Weight | target.Weight);
												var groupPosition = target.Position + target.Offset;
												Wait(target, owner, typeof(CharacterPreparingToGroup));
												var prepare = new CharacterPreparingToGroup(owner, target, groupPosition, grouped.Height);
												owner.SetState(new CharacterWalking(owner, target.Position, prepare), false);
												Track(() => Group(owner, target, targetPosition), owner, target);
												break;
									case Skill.Spit:
												var fatMo = (FatMo)target;
												fatMo.SetState(new FatMoSpitting(fatMo), false);
												Track(() => Release(fatMo), fatMo);
												break;
									case Skill.Ungroup:
												var group = (GroupedCharacter)target;
												var infos = group.UngroupOnGround();
												Track(() => Ungroup(group, infos), group);
												break;
						}
			}

			/// <summary>
			/// Splits a grouped character walking into a platform's Ungroup trigger into the
			/// going and staying characters.
			/// </summary>
			public void UngroupOnPlatform(GroupedCharacter grouped, Weights going, Weights staying)
			{
						var infos = grouped.UngroupOnPlatform(going, staying);
						Track(() => Ungroup(grouped, infos), grouped);
			}

			void Update()
			{
						foreach (var action in pending.ToArray())
						{
									if (action.Members.All(m => m.CurrentStateType == typeof(CharacterDoneGrouping)))
									{
												pending.Remove(action);
												action.Finish();
									}
									else if (action.Members.Any(m => m.CurrentStateType == typeof(CharacterStandingStill)))
									{
												// Refused or given up: the others stop waiting.
												pending.Remove(action);
												foreach (var member in action.Members)
															member.ResetState();
									}
						}
			}

			private void Wait(Character target, Character owner, Type ownerAction)
			{
						target.SetState(new CharacterStandingToGroup(target, owner, ownerAction, new CharacterDoneGrouping(target)), false);
			}

			private void Track(Action finish, params Character[] members)
			{
						pending.Add(new PendingAction(members, finish));
			}

			/// <summary>
			/// The two characters give way to the one whose Weight is their union, at the target's
			/// place; the clip's suffix names the weight that joined.
			/// </summary>
			private void Group(Character owner, Character target, Vector3 position)
			{
						var grouped = (GroupedCharacter)Get(owner.Weight | target.Weight);
						var wasSelected = Selected == owner || Selected == target;
						owner.gameObject.SetActive(false);
						target.gameObject.SetActive(false);
						owner.EnableSkills = target.EnableSkills = true;
						grouped.transform.position = position;
						grouped.gameObject.SetActive(true);
						grouped.Direction = target.Direction;
						grouped.SetState(new CharacterGrouping(grouped, MiniIniMoBehaviour.GetWeightString(owner.Weight, false)), true);
						if (wasSelected)
									Select(grouped);
			}

			/// <summary>
			/// The grouped character gives way to the characters of its entries, at its position
			/// plus their Offset (x mirrored by its Direction), facing Same or Opposite to it.
			/// </summary>
			private void Ungroup(GroupedCharacter grouped, UngroupInfo[] infos)
			{
						var wasSelected = Selected == grouped;
						grouped.gameObject.SetActive(false);
						Character first = null;
						foreach (var info in infos)
						{
									var character = Get(info.Weight);
									var offset = info.Offset;
									offset.x *= grouped.Direction;
									character.transform.position = grouped.Position + offset;
									character.gameObject.SetActive(true);
									character.EnableSkills = true;
									character.ResetState();
									character.Direction = grouped.Direction * (int)info.Direction;
									first = first ?? character;
						}
						if (wasSelected && first != null)
									Select(first);
						else
									OnCharacterSkillSetChanged();
			}

			/// <summary>
			/// FatMo after spitting or being kicked: it is reset, and what it had swallowed appears
			/// in front of it.
			/// </summary>
			private void Release(FatMo fatMo)
			{
						var swallowed = fatMo.SwallowedChar;
						fatMo.Reset();
						if (swallowed == null)
									return;
						swallowed.transform.position = fatMo.Position + Vector3.right * fatMo.Width * fatMo.Direction;
						swallowed.gameObject.SetActive(true);
						swallowed.ResetState();
						swallowed.Direction = fatMo.Direction;
						OnCharacterSkillSetChanged();
			}

			private void Stand(Character first, Character second)
			{
						first.EnableSkills = second.EnableSkills = true;
						first.ResetState();
						second.ResetState();
						OnCharacterSkillSetChanged();
			}
}
