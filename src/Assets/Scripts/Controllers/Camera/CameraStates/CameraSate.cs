/*
 * Base for camera states. It holds the owning controller, starts every state as interruptable, and
 * offers empty Begin, End and Update hooks for subclasses to override.
 */
using Assets.Scripts.Core.StateMachine;

namespace Assets.Scripts.Controllers.Camera.CameraStates
{
    public abstract class CameraSate : IState
    {
        protected readonly CameraController controller;

        protected CameraSate(CameraController controller)
        {
            this.controller = controller;
            this.IsInterruptable = true;
        }

        public bool IsInterruptable { get; protected set; }

        public virtual void Begin() { }
        public virtual void End() { }
        public virtual void Update() { }
    }
}
