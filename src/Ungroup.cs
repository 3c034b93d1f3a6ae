/*
 * Trigger placed under a grouped character that asks the characters controller to split it when it
 * walks into one of three tagged surfaces. It runs on each physics step the overlap lasts and
 * passes the Going and Staying weights set in the scene.
 */
using Assets.Scripts.Managers;
using UnityEngine;

class Ungroup : MonoBehaviour
{
			GroupedCharacter parentCharacter;
			CharactersController charController;

			public Character StayingCharacter;
			public Character GoingCharacter;

			void Awake()
			{
						// Needs a GroupedCharacter on the immediate parent.
						parentCharacter = transform.parent.GetComponent<GroupedCharacter>();
						charController = Managers.Get<ControllerManager>().Characters;
			}

			#region User interaction
			void OnTriggerStay(Collider other)
			{
						var isPlatformTag = other.gameObject.tag == "MovingPlatform";
						var isGroundTag = other.gameObject.tag == "Ground";
						var isDesagrupaEscadaTag = other.gameObject.tag == "DesagrupaEscada";
						var allowedTags = isPlatformTag || isGroundTag || isDesagrupaEscadaTag;
						if (!allowedTags || !parentCharacter.IsWalking)
									return;

						var dir_collider = other.collider.bounds.center.x;
						var dir_ungroup = parentCharacter.X;
						// Only colliders ahead count: collider center 120 and character X 100 give
						// sign 1, which must equal Direction. Mathf.Sign also returns 1 when both
						// x values are equal.
						var dir = Mathf.Sign(dir_collider - dir_ungroup);
						if (dir != parentCharacter.Direction)
									return;
						charController.UngroupOnPlatform(parentCharacter, GoingCharacter.Weight, StayingCharacter.Weight);
			}
			#endregion
}
