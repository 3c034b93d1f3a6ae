using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;

/// <summary>
/// Base of the heroes and of the grouped characters: a stack of states with standing still at
/// its bottom, the movement the states drive, the sprite's clips and the skill buttons.
/// </summary>
public abstract class Character : MonoBehaviour
{
			public float Speed = 150f;

			protected Transform buttonsContainer;
			protected Transform particleContainer;
			protected IDictionary<Skill, SkillResponse> skillResponses = new Dictionary<Skill, SkillResponse>();

			private readonly List<ICharacterState> states = new List<ICharacterState>();
			private tk2dSpriteAnimator animator;
			private tk2dBaseSprite sprite;
			private float direction = 1;
			private readonly List<IForceApplier> platforms = new List<IForceApplier>();

			public event Action<Character> ActiveChanged;

			public abstract Weights Weight { get; }

			public abstract Skill[] Skills { get; }

			public Transform BalloonContainer { get; private set; }

			public bool EnableSkills { get; set; }

			public IDictionary<Skill, SkillResponse> SkillResponses
			{
						get { return skillResponses; }
			}

			public float ForceApplied { get; private set; }

			#region Setup
			protected virtual void Awake()
			{
						buttonsContainer = transform.FindChild("Botoes");
						particleContainer = transform.FindChild("Particulas");
						BalloonContainer = transform.FindChild("Balao");
						animator = GetComponent<tk2dSpriteAnimator>();
						sprite = GetComponent<tk2dBaseSprite>();
						EnableSkills = true;
						setupSkillResponses();
						states.Add(new CharacterStandingStill(this));
						states[0].Begin();
			}

			protected abstract void setupSkillResponses();

			void OnEnable()
			{
						if (ActiveChanged != null)
									ActiveChanged(this);
			}

			void OnDisable()
			{
						if (ActiveChanged != null)
									ActiveChanged(this);
			}

			void Update()
			{
						PeekState().Update();
			}
			#endregion

			#region States
			public Type CurrentStateType
			{
						get { return PeekState().GetType(); }
			}

			/// <summary>
			/// The type of the state under the top one; null when the top is the bottom.
			/// </summary>
			public Type StackedStateType
			{
						get { return states.Count > 1 ? states[states.Count - 2].GetType() : null; }
			}

			public ICharacterState PeekState()
			{
						return states[states.Count - 1];
			}

			/// <summary>
			/// Ends every state and stands still with the given one on top. A top state that is
			/// not interruptable stays unless forced.
			/// </summary>
			public void SetState(ICharacterState state, bool force)
			{
						if (!force && !PeekState().IsInterruptable)
									return;

						EndAll();
						states.Add(new CharacterStandingStill(this));
						states.Add(state);
						state.Begin();
			}

			/// <summary>
			/// Stacks the state on top; the one under it begins again when it pops.
			/// </summary>
			public void PushState(ICharacterState state, bool force)
			{
						if (!force && !PeekState().IsInterruptable)
									return;

						states.Add(state);
						state.Begin();
			}

			public void PopState()
			{
						var top = PeekState();
						states.RemoveAt(states.Count - 1);
						top.End();
						if (states.Count == 0)
									states.Add(new CharacterStandingStill(this));
						PeekState().Begin();
			}

			public void ResetState()
			{
						if (!PeekState().IsInterruptable)
									return;

						EndAll();
						states.Add(new CharacterStandingStill(this));
						states[0].Begin();
			}

			private void EndAll()
			{
						var ended = states.ToArray();
						states.Clear();
						for (var i = ended.Length - 1; i >= 0; i--)
									ended[i].End();
			}

			public bool IsWalking
			{
						get { return CurrentStateType == typeof(CharacterWalking); }
			}

			public virtual bool Ungrouping
			{
						get { return CurrentStateType == typeof(CharacterUngrouping); }
			}

			public bool IsActive
			{
						get { return gameObject.activeInHierarchy; }
			}
			#endregion

			#region Movement
			public Vector3 Position
			{
						get { return transform.position; }
						set { transform.position = value; }
			}

			public Vector3 LocalPosition
			{
						get { return transform.localPosition; }
						set { transform.localPosition = value; }
			}

			public float X
			{
						get { return transform.position.x; }
			}

			public float Y
			{
						get { return transform.position.y; }
			}

			public float Z
			{
						get { return transform.position.z; }
			}

			/// <summary>
			/// The centre of its collider, from its position.
			/// </summary>
			public Vector3 Offset
			{
						get { return Box.center; }
			}

			public float Width
			{
						get { return Box.size.x; }
			}

			public float Height
			{
						get { return Box.size.y; }
			}

			private BoxCollider Box
			{
						get { return collider as BoxCollider; }
			}

			/// <summary>
			/// +1 facing right, -1 facing left; the sprite is mirrored to match.
			/// </summary>
			public float Direction
			{
						get { return direction; }
						set
						{
									direction = value < 0 ? -1 : 1;
									var scale = sprite.scale;
									scale.x = Mathf.Abs(scale.x) * direction;
									sprite.scale = scale;
						}
			}

			public Transform Parent
			{
						get { return transform.parent; }
			}

			public bool UseGravity
			{
						get { return rigidbody.useGravity; }
						set { rigidbody.useGravity = value; }
			}

			public void Translate(Vector3 distance)
			{
						transform.position += distance;
			}

			/// <summary>
			/// Whether moving its collider by distance along direction would hit another collider.
			/// </summary>
			public bool SweepTest(Vector3 direction, float distance)
			{
						RaycastHit hit;
						return rigidbody.SweepTest(direction, out hit, distance);
			}

			void OnCollisionEnter(Collision collision)
			{
						if (collision.gameObject.tag != "MovingPlatform")
									return;
						var applier = collision.gameObject.GetComponents<MonoBehaviour>().OfType<IForceApplier>().FirstOrDefault();
						if (applier == null)
									return;
						applier.ForceChanged += OnForceChanged;
						platforms.Add(applier);
						transform.parent = collision.transform;
						OnForceChanged(applier.Force);
			}

			void OnCollisionExit(Collision collision)
			{
						if (collision.gameObject.tag != "MovingPlatform")
									return;
						var applier = collision.gameObject.GetComponents<MonoBehaviour>().OfType<IForceApplier>().FirstOrDefault();
						if (applier == null || !platforms.Remove(applier))
									return;
						applier.ForceChanged -= OnForceChanged;
						if (transform.parent == collision.transform)
									transform.parent = null;
						OnForceChanged(platforms.Count > 0 ? platforms[platforms.Count - 1].Force : 0);
			}

			private void OnForceChanged(float force)
			{
						ForceApplied = force;
			}
			#endregion

			#region Animation
			/// <summary>
			/// Plays the clip, unless it is already playing, and hands on its end and frame events
			/// to the given callbacks.
			/// </summary>
			public void PlayAnimation(string name,
				Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onComplete = null,
				Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> onTrigger = null)
			{
						if (animator.CurrentClip == null || animator.CurrentClip.name != name || !animator.Playing)
									animator.Play(name);
						animator.AnimationCompleted = onComplete;
						animator.AnimationEventTriggered = onTrigger;
			}
			#endregion

			#region Actions
			public virtual void Select()
			{
			}

			public virtual void HandleJailRelease()
			{
			}

			public virtual void Kick(Character target)
			{
			}

			public virtual void Swallow(Character target)
			{
			}

			public bool Interact(IInteract interact)
			{
						return HandleKnownInteract(interact);
			}

			/// <summary>
			/// Answers whether the interaction was handled; the base knows no class.
			/// </summary>
			protected virtual bool HandleKnownInteract(IInteract interact)
			{
						return false;
			}
			#endregion

			#region Skill buttons
			/// <summary>
			/// Shows the skill's button, enabled.
			/// </summary>
			public virtual void ActivateSkillButton(Skill skill)
			{
						skillResponses[skill].SetSkillButtonActive(true, false);
			}

			public void OnSkillSetChanged()
			{
						Managers.Get<ControllerManager>().Characters.OnCharacterSkillSetChanged();
			}
			#endregion
}
