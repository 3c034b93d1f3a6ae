using Assets.Scripts.Managers;
using UnityEngine;

/// <summary>
/// A level object whose State is kept when a checkpoint is set and put back when it is loaded,
/// and which plays its sounds through the audio toolkit.
/// </summary>
public abstract class TrackableBehaviour : MiniIniMoBehaviour
{
	private int checkpointState;

	/// <summary>
	/// Set by the subclasses when a move ends.
	/// </summary>
	public int State { get; protected set; }

	protected virtual void Awake()
	{
		var checkpointManager = Managers.Get<CheckpointManager>();
		checkpointManager.CheckpointSet += SaveState;
		checkpointManager.CheckpointLoaded += LoadState;
	}

	protected virtual void OnDestroy()
	{
		var checkpointManager = Managers.Get<CheckpointManager>();
		checkpointManager.CheckpointSet -= SaveState;
		checkpointManager.CheckpointLoaded -= LoadState;
	}

	protected virtual void SaveState()
	{
		checkpointState = State;
	}

	protected virtual void LoadState()
	{
		State = checkpointState;
	}

	protected void Play(PoolableReference<AudioObject> reference, string clip, Transform parent = null)
	{
		reference.Set(parent == null ? AudioController.Play(clip) : AudioController.Play(clip, parent));
	}

	protected void Stop(PoolableReference<AudioObject> reference)
	{
		var audio = reference == null ? null : reference.Get();
		if (audio != null)
			audio.Stop();
	}
}
