// Stand-in for the Unity engine's WaitForSeconds: a coroutine yielding it resumes once Time.time has advanced by the given seconds.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
