/*
 * Moves the camera a share of the remaining distance to a target transform each frame, and tells
 * the controller to stop once the camera is within Epslon of it.
 */
using Assets.Scripts.Core.StateMachine;
using UnityEngine;
using Extensions = Greensock.Core.Extensions;

namespace Assets.Scripts.Controllers.Camera.CameraStates
{
    public class CameraFollowingTarget : CameraSate
    {
        private Transform            target;
        public readonly float        Epslon = 0.1f;
        public float                 SmoothFactor = 8f;

        /// <summary>
        /// With no target passed, the state follows the controller's CameraTarget, which
        /// CameraController.MoveTarget shifts.
        /// </summary>
        public CameraFollowingTarget(CameraController controller, Transform target = null) : base(controller)
        {
            this.target = target ?? controller.CameraTarget;
        }

        public override void Update()
        {
            var dif = target.position - controller.CameraPosition;

            if (dif.magnitude < Epslon)
            {
                controller.Stop();
                return;
            }

            // The step is a fraction of the remaining gap, so motion slows as it closes. For
            // example, with SmoothFactor 8 at 60 fps each frame covers about 13% of the gap.
            controller.CameraPosition += dif * SmoothFactor * Time.deltaTime;

            controller.Invalidate();
        }
    }
}
