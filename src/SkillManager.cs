/*
 * Stores which skills are enabled in an inspector-set array. It notifies listeners and the
 * characters controller when SetEnabled is called.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;

public class SkillManager : MonoBehaviour {

	public SkillConfig[] skills;

	void Start ()
	{
	
	}

	public event Action<Skill, bool> SkillChanged;

	public bool IsEnabled(Skill skill)
	{
		var exists = skills.FirstOrDefault(s => s.Skill == skill);
		
		if (exists != null)
		{
			return exists.Enabled;
		}
		
		// A skill missing from the array counts as disabled.
		return false;
	}
	
	public void SetEnabled(Skill skill, bool value)
	{
		var exists = skills.FirstOrDefault(s => s.Skill == skill);
		
		if (exists != null)
		{
			if (exists.Enabled != value)
			{
				exists.Enabled = value;
				
				if (SkillChanged != null)
				{
					SkillChanged(skill, value);
				}
			}
		}
		else
		{
			// An unknown skill is appended by rebuilding the array, and SkillChanged is not raised
			// for it.
			var list = new List<SkillConfig>(skills);
			var newSkill = new SkillConfig();

			newSkill.Skill = skill;
			newSkill.Enabled = value;

			list.Add(newSkill);

			skills = list.ToArray();
		}

		// Runs on every call, even when the value did not change.
		Managers.Get<ControllerManager>().Characters.OnCharacterSkillSetChanged();
	}

	[Serializable]
	public class SkillConfig
	{
		public Skill Skill;
		public bool Enabled;
	}
}
