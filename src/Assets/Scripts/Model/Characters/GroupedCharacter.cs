/*
 * Base for characters made of a group, plus the serializable per-entry split data. Each ungroup
 * call first puts the character into a CharacterUngrouping state for ground or platform, then
 * returns the UngroupInfo entries for that same split.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters;
using Assets.Scripts.Model.Characters.CharacterStates;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Model.Characters
{
			[Serializable]
			public class UngroupInfo
			{
						[EnumMask]
						public Weights Weight;

						public Vector3 Offset;

						public enum Dir
						{
									Same = 1,
									Opposite = -1
						}

						public Dir Direction;
			}
}

public abstract class GroupedCharacter : Character
{
			public UngroupInfo[] UngroupInfo;
			public UngroupInfo[] PlatformUngroupInfo;
			public UngroupInfo[] GroupInfo;

			public ParticleSystem GroupParticles { get; set; }

			protected override void Awake()
			{
						base.Awake();
						GroupParticles = particleContainer.FindChild("Agrupamento").GetComponent<ParticleSystem>();
			}

			public virtual UngroupInfo[] UngroupOnGround()
			{
						SetState(new CharacterUngrouping(this, CharacterUngrouping.UngroupLocation.Ground), false);
						return UngroupInfo;
			}

			/// <summary>
			/// Keeps entries whose Weight equals going or staying exactly, so an entry holding
			/// combined flags matches only when going or staying is that same combination.
			/// </summary>
			public virtual UngroupInfo[] UngroupOnPlatform(Weights going, Weights staying)
			{
						var result = PlatformUngroupInfo.Where(g => g.Weight == going || g.Weight == staying).ToArray();
						SetState(new CharacterUngrouping(this, CharacterUngrouping.UngroupLocation.Platform, going, staying), false);
						return result;
			}
}
