/*
 * Idle camera state that keeps the base class's empty hooks.
 */
namespace Assets.Scripts.Controllers.Camera.CameraStates
{
    public class CameraStopped : CameraSate
    {
        public CameraStopped(CameraController controller) : base(controller)
        {
        }
    }
}
