using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Managers;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;

/// <summary>
/// Reads the pointer each frame: a drag moves the camera's target, a tap selects a character,
/// starts a skill, interacts with a level object or walks the selected character there.
/// </summary>
public class InputController : MonoBehaviour
{
			/// <summary>
			/// How far, in pixels, the pointer may move before a press becomes a drag.
			/// </summary>
			public float DragThreshold = 10f;

			private bool pressed;
			private bool dragging;
			private Vector3 pressPosition;
			private Vector3 lastPosition;

			public ClickInfo LastClick { get; private set; }

			void Awake()
			{
						LastClick = new ClickInfo(false);
			}

			void Update()
			{
						Vector3 position;
						bool down, held, up;
						if (Input.touchCount > 0)
						{
									var touch = Input.touches[0];
									position = touch.position;
									down = touch.phase == TouchPhase.Began;
									up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
									held = !up;
						}
						else
						{
									position = Input.mousePosition;
									down = Input.GetMouseButtonDown(0);
									up = Input.GetMouseButtonUp(0);
									held = Input.GetMouseButton(0);
						}

						if (down)
						{
									pressed = true;
									dragging = false;
									pressPosition = lastPosition = position;
						}
						if (!pressed)
									return;

						if (!dragging && (held || up) && (position - pressPosition).magnitude > DragThreshold)
						{
									// The target may have been left behind (a section pan, a clamp at an edge).
									dragging = true;
									Managers.Get<ControllerManager>().Camera.ResetTargetPosition();
						}
						if (dragging && position != lastPosition)
						{
									var camera = Managers.Get<ControllerManager>().Camera;
									camera.MoveTarget(lastPosition - position);
									camera.FollowTarget();
						}
						lastPosition = position;

						if (up)
						{
									pressed = false;
									LastClick = new ClickInfo(dragging);
									if (!dragging)
												Tap(position);
						}
			}

			private void Tap(Vector3 screenPoint)
			{
						var controllers = Managers.Get<ControllerManager>();
						var characters = controllers.Characters;
						var camera = controllers.Camera.Camera;
						RaycastHit hit;
						if (Physics.Raycast(camera.ScreenPointToRay(screenPoint), out hit))
						{
									var button = hit.collider.GetComponent<CharacterButtonBase>();
									if (button != null)
									{
												characters.StartSkill(button);
												return;
									}
									var character = hit.collider.GetComponent<Character>();
									if (character != null)
									{
												characters.Select(character);
												return;
									}
									var interact = hit.collider.GetComponents<MonoBehaviour>().OfType<IInteract>().FirstOrDefault();
									if (interact != null && characters.Selected != null)
									{
												characters.Selected.Interact(interact);
												return;
									}
						}

						var selected = characters.Selected;
						if (selected == null)
									return;
						var point = camera.ScreenToWorldPoint(screenPoint);
						selected.SetState(new CharacterWalking(selected, point), false);
			}
}
