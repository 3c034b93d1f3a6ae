/*
 * Runs every ICommand it finds on a set of transforms over and over, at randomized intervals.
 * Awake takes the first ICommand component on Target and on each entry of Targets and schedules
 * the first run. Update then counts frame time down and executes all collected commands with a
 * null state each time the timer reaches zero.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Core;

public class AutoCommandController : MonoBehaviour {

	public Transform Target;
	public Transform[] Targets;
	[Range(0, 5)] public float ExecutionInterval;
	[Range(0, 1)] public float PercentageVariation;
	
	protected float timeUntilNextExec;
	protected IList<ICommand> commands;

	void Awake () {
		commands = new List<ICommand>();
		if (Target != null) {
			ICommand cmd = Target.GetComponents<Component>().OfType<ICommand>().FirstOrDefault();
			if (cmd != null) {
				commands.Add(cmd);
			}
		}
		for (int i = 0; i < Targets.Length; i++) {
			ICommand cmd = Targets[i].GetComponents<Component>().OfType<ICommand>().FirstOrDefault();
			if (cmd != null) {
				commands.Add(cmd);
			}
		}
		timeUntilNextExec += GetRandomTime();
	}
	
	void Update () {
		timeUntilNextExec -= Time.deltaTime;
		if (timeUntilNextExec <= 0.0f) {
			ExecuteCommands();
			// Adding to the timer instead of assigning it carries any overshoot from this frame
			// into the next interval, so the timing does not drift.
			timeUntilNextExec += GetRandomTime();
		}
	}

	protected void ExecuteCommands() {
		foreach (var cmd in commands) { cmd.Execute(null); }
	}

	protected float GetRandomTime() {
		// PercentageVariation is applied in seconds, not as a fraction of the interval; with 2 and
		// 0.5 the next wait falls between 1.5 and 2.5 seconds.
		return Random.Range(ExecutionInterval - PercentageVariation, ExecutionInterval + PercentageVariation);
	}

}
