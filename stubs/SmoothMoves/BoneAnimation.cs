// Stand-in for SmoothMoves' BoneAnimation: a bone-animated character that plays animations by name.
using UnityEngine;

namespace SmoothMoves
{
	/// <summary>
	/// Plays animations by name; only the name of the one playing is kept.
	/// </summary>
	public class BoneAnimation : MonoBehaviour
	{
		/// <summary>
		/// Name of the animation playing, or null.
		/// </summary>
		public string CurrentAnimation { get; private set; }

		/// <summary>
		/// Plays the animation with this name.
		/// </summary>
		public void Play(string animationName)
		{
			CurrentAnimation = animationName;
		}
	}
}
