/*
 * A crate that tracks how long it has been airborne and rides horizontal force from moving
 * platforms. Touching a platform subscribes to its IForceApplier and takes its force. Leaving the
 * last platform resets the force to 0. Update slides the crate by that force unless a DisableForce
 * box trigger lies ahead of it. As an IInteract of class Crate, Interact moves the crate to the
 * given position and hides it.
 */
using Assets.Scripts.Core;
using UnityEngine;
using System.Linq;

public class CargoController : TrackableBehaviour, IInteract
{
    public string            FallSound;
    protected PoolableReference<AudioObject>  fallAO;
    protected bool           leftGround;
    /// <summary>
    /// The timer counts seconds since the crate left the ground and is reset to 0 on each exit.
    /// </summary>
    protected float          shadowTimer;
    protected float          force;
    private bool             isForceEnabled = true;
    /// <summary>
    /// This counts subscribed platforms, so leaving one while still on another keeps the force.
    /// </summary>
    private int              forceCount = 0;
    private BoxCollider      bc;

    void Start()
    {
        fallAO = new PoolableReference<AudioObject>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "MovingPlatform")
        {
            // The first MonoBehaviour on the platform implementing IForceApplier supplies the
            // force.
            IForceApplier applier = collision.gameObject.GetComponents<MonoBehaviour>().OfType<IForceApplier>().FirstOrDefault();
            if (applier != null)
            {
                applier.ForceChanged += OnForceChanged;
                forceCount++;
                // The platform's current force is taken at once, without waiting for its next
                // change.
                OnForceChanged(applier.Force);
            }
        }
        if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "MovingPlatform")
        {
            leftGround = false;
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            leftGround = false;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            leftGround = true;
            shadowTimer = 0;
        }
        if (collision.gameObject.tag == "MovingPlatform")
        {
            IForceApplier applier = collision.gameObject.GetComponents<MonoBehaviour>().OfType<IForceApplier>().FirstOrDefault();
            if (applier != null)
            {
                applier.ForceChanged -= OnForceChanged;
                forceCount--;
                if (forceCount <= 0)
                {
                    forceCount = 0;
                    OnForceChanged(0);
                }
            }
            leftGround = true;
            shadowTimer = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DisableForce")
        {
            isForceEnabled = false;
            // A non-box trigger leaves bc null, which skips the blocking check in Update.
            bc = other as BoxCollider;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "DisableForce")
        {
            isForceEnabled = false;
            bc = other as BoxCollider;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "DisableForce")
        {
            isForceEnabled = true;
            bc = null;
        }
    }

    private void OnForceChanged(float f)
    {
        // An unchanged force is ignored. A new force re-enables force and replaces the old value.
        if (Mathf.Approximately(f, force)) return;
        isForceEnabled = true;
        force = f;
    }

    // Update is called once per frame
    void Update ()
    {
        if (leftGround)
        {
            shadowTimer += Time.deltaTime;
        }
        if (force != 0)
        {
            bool canMove = true;
            if (bc != null)
            {
                // For positive force, the crate is blocked if the box's left face lies between the
                // crate's center and its right face. For example, center 0 and width 20 give endX
                // 10, so a face at 5 blocks.
                float bcX = bc.transform.position.x + bc.center.x;
                float objX = transform.position.x + (collider as BoxCollider).center.x;
                float endX = objX;

                if (force > 0)
                {
                    bcX -= bc.size.x / 2;
                    endX += (collider as BoxCollider).size.x / 2;
                    if (bcX > objX && bcX < endX)
                    {
                        canMove = false;
                    }
                }
                else
                {
                    // For negative force, the check mirrors the positive case: the box's right
                    // face is tested against the crate's left half.
                    bcX += bc.size.x / 2;
                    endX -= (collider as BoxCollider).size.x / 2;
                    if (bcX < objX & bcX > endX)
                    {
                        canMove = false;
                    }
                }
            }
            if (canMove)
                transform.Translate(force * Time.deltaTime, 0, 0);
        }
    }

    public InteractionClasses Class
    {
        get { return InteractionClasses.Crate; }
    }

    /// <summary>
    /// Takes the crate into the swallower at the position given; it is hidden afterwards.
    /// </summary>
    public bool Interact(object parameter)
    {
        // A non-Vector3 parameter leaves the position unchanged. The crate is hidden either way,
        // and the method returns true.
        if (parameter is Vector3)
            transform.position = (Vector3)parameter;
        gameObject.SetActive(false);
        return true;
    }

    public Transform GetInteractionTransform(Vector3 from)
    {
        return transform;
    }

    public float GetInteractionDirection(Vector3 from)
    {
        // The crate reports NaN, meaning no interaction direction.
        return float.NaN;
    }
}
