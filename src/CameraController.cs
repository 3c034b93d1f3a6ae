/*
 * Runs the camera through a state machine of camera states and keeps the view inside
 * sectionsController.Boundaries. States move the camera and call Invalidate. LateUpdate updates
 * the active state first, then clamps the camera position once if anything marked it dirty. MoveTo
 * starts a section pan and records the section. A checkpoint save remembers that section, and a
 * checkpoint load pans back to it quickly without a panorama.
 */
using Assets.Scripts.Controllers.Camera.CameraStates;
using Assets.Scripts.Core.StateMachine;
using UnityEngine;
using Assets.Scripts.Managers;

public class CameraController : MonoBehaviour
{
    private SectionsController   sectionsController;
    private CheckpointManager    checkpointManager;
    private StateMachine         stateMachine;
    private Transform            target;
    /// <summary>
    /// Invalidate sets this flag, and Validate clears it after clamping, so clamping happens at
    /// most once per LateUpdate.
    /// </summary>
    private bool                 isDirty = false;
    private int                  lastSection;
    private int                  checkpointSection;

    public Camera   Camera       { get; private set; }
    public Camera   HudCamera    { get; private set; }
    public tk2dCamera Tk2dCamera { get; private set; }

    public Transform CameraTarget
    {
        get { return target; }
    }
    public Vector3   CameraPosition
    {
        get { return Camera.transform.position; }
        set { Camera.transform.position = value; }
    }

    void Awake()
    {
        stateMachine       = new StateMachine(new CameraStopped(this));
        sectionsController = Managers.Get<ControllerManager>().Sections;
        checkpointManager  = Managers.Get<CheckpointManager>();
        
        checkpointManager.CheckpointLoaded += OnCheckpointLoaded;
        checkpointManager.CheckpointSet    += OnCheckpointSet;

        Camera       = Camera.main;
        HudCamera    = GameObject.Find("tk2dCameraHUD").camera;
        Tk2dCamera   = Camera.GetComponent<tk2dCamera>();
        target       = transform.FindChild("CameraTarget");
        
        // The target starts on the camera so that following it does not jump.
        ResetTargetPosition();
        Invalidate();
    }

    void LateUpdate()
    {
        // The state update comes first, so motion from this frame is clamped in the same frame.
        stateMachine.Update();

        if (isDirty) Validate();
    }

    public void MoveTo(Vector3 point)
    {

    }

    public void MoveTo(int sectionId, float transitionSpeed = 500f, float height = 0.5f, bool doLevelPanorama = true)
    {
        Invalidate();
        Section section = sectionsController.GetSection(sectionId);
        stateMachine.SetState(new CameraMovingToSection(this, section, transitionSpeed, height, doLevelPanorama));
        // The section is remembered so that OnCheckpointSet can store it.
        lastSection = sectionId;
    }

    public void ResetTargetPosition()
    {
        target.position = Camera.transform.position;
    }

    public void MoveTarget(Vector3 distance)
    {
        Vector2   diff;
        // The offset is scaled from target to scaled resolution. For example, scaled 1920 over
        // target 960 gives 2, so a move of 10 becomes 20.
        diff.x = Tk2dCamera.ScaledResolution.x / Tk2dCamera.TargetResolution.x;
        diff.y = Tk2dCamera.ScaledResolution.y / Tk2dCamera.TargetResolution.y;
        target.position += new Vector3(distance.x * diff.x, distance.y * diff.y);
    }

    public void FollowTarget()
    {
        // If the camera is already following, the current state is kept rather than restarted.
        if(stateMachine.TopStateType != typeof(CameraFollowingTarget))
            stateMachine.SetState(new CameraFollowingTarget(this));
    }

    public void Stop()
    {
        stateMachine.Reset();
    }

    public void Invalidate()
    {
        isDirty = true;
    }

    public Rect GetCamBoundaries()
    {
        // The viewport corners (0,0) and (1,1) map to the world-space bottom-left and top-right of
        // the view.
        Vector3 camSouthWest = Camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 camNorthEast = Camera.ViewportToWorldPoint(new Vector3(1, 1, 0));

        Rect camBoundaries = new Rect()
        {
            xMin = camSouthWest.x,
            yMin = camSouthWest.y,
            xMax = camNorthEast.x,
            yMax = camNorthEast.y
        };

        return camBoundaries;
    }

    public Rect GetHudCamBoundaries()
    {
        Vector3 camSouthWest = HudCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 camNorthEast = HudCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));

        Rect camBoundaries = new Rect()
        {
            xMin = camSouthWest.x,
            yMin = camSouthWest.y,
            xMax = camNorthEast.x,
            yMax = camNorthEast.y
        };

        return camBoundaries;
    }

    private void OnCheckpointSet()
    {
        checkpointSection = lastSection;
    }

    private void OnCheckpointLoaded()
    {
        // The return pan uses speed 1000 and doLevelPanorama false, so it goes straight to the
        // start edge or to the center.
        MoveTo(checkpointSection, 1000f, 0.5f, false);
    }

    private void Validate()
    {
        ClampPosition();
        isDirty = false;
    }

    /// <summary>
    /// On each axis a view larger than the bounds is centered on them. Otherwise an overhanging
    /// edge is pushed back. For example, a view xMax of 1100 against a bound of 1000 shifts the
    /// camera by -100.
    /// </summary>
    private void ClampPosition()
    {
        Vector3    camPosition = Camera.transform.position;
        Rect       camBoundaries = GetCamBoundaries();
        Rect       sectionBoundaries = sectionsController.Boundaries;

        if (camBoundaries.width > sectionBoundaries.width)
        {
            camPosition.x -= (camBoundaries.center.x - sectionBoundaries.center.x);
        }
        else if (camBoundaries.xMax > sectionBoundaries.xMax)
        {
            camPosition.x -= (camBoundaries.xMax - sectionBoundaries.xMax);
        }
        else if (camBoundaries.xMin < sectionBoundaries.xMin)
        {
            camPosition.x -= (camBoundaries.xMin - sectionBoundaries.xMin);
        }
        
        if (camBoundaries.height > sectionBoundaries.height)
        {
            camPosition.y -= (camBoundaries.center.y - sectionBoundaries.center.y);
        }
        else if (camBoundaries.yMax > sectionBoundaries.yMax)
        {
            camPosition.y -= (camBoundaries.yMax - sectionBoundaries.yMax);
        }
        else if (camBoundaries.yMin < sectionBoundaries.yMin)
        {
            camPosition.y -= (camBoundaries.yMin - sectionBoundaries.yMin);
        }

        Camera.transform.position = camPosition;
    }
}
