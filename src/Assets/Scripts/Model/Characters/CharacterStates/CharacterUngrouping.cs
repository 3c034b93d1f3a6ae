/*
 * Plays the clip that splits a grouped character and then moves it to CharacterDoneGrouping
 * without pushing. It stays uninterruptable until the clip completes. The clip name depends on
 * where the split happens, and on a platform, for the three-member group, it also depends on which
 * members go and which stay. Begin stops the group particles before playing the clip.
 */
using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Model.Characters.CharacterStates
{
	class CharacterUngrouping : IState, ICharacterState
	{
		public enum UngroupLocation
		{
			Ground, Platform
		}

		public UngroupLocation Location { get; private set; }

		private GroupedCharacter character;


		/// <summary>
		/// Both sets are read only when building the platform clip name for the full three-member
		/// group.
		/// </summary>
		public Weights going = Weights.Empty;
		public Weights staying = Weights.Empty;


		public CharacterUngrouping(GroupedCharacter c, UngroupLocation location = UngroupLocation.Ground, Weights going = Weights.Empty, Weights staying = Weights.Empty)
		{
			this.going = going;
			this.staying = staying;
			Location = location;
			character = c;
			IsInterruptable = false;
		}


		public bool IsInterruptable { get; private set; }

		public void Update()
		{
		}

		private void onComplete(tk2dSpriteAnimator tk2DSpriteAnimator, tk2dSpriteAnimationClip tk2DSpriteAnimationClip)
		{
			IsInterruptable = true;
			character.SetState(new CharacterDoneGrouping(character), false);
		}

		public void Begin()
		{
			var animName = "DesagrupaChao";
			if (Location == UngroupLocation.Platform)
			{
				animName = "DesagrupaPlataforma";
				// The full group needs a clip per split, so the name becomes "DesagrupaPlataforma"
				// plus the going weights' string, an underscore and the staying weights' string.
				if (character.Weight == (Weights.Mini | Weights.Ini | Weights.Mo))
				{
					animName += MiniIniMoBehaviour.GetWeightString(going, false) +
					            "_" +
					            MiniIniMoBehaviour.GetWeightString(staying, false);
				}
			}
			character.GroupParticles.Stop();
			character.PlayAnimation(animName, onComplete);
		}

		public void End()
		{

		}
	}
}
