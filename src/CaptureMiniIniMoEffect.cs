/*
 * Plays a chained cutscene on child transforms: Play waits two seconds and drops the apple with
 * distance growing as the square of time, then slides it toward a target x while it bounces with
 * shrinking height. Near that target the kick starts the food shrink, which scales the food down
 * to 1, plays the leaf particles, hides the food group and apple, and later lowers the trap and
 * drop group together. Each stage starts the next from its own coroutine, so StopAllCoroutines in
 * Reset halts the chain wherever it is, and Reset restores what Awake recorded.
 */
using UnityEngine;
using System.Collections;

public class CaptureMiniIniMoEffect : MovieEffectBehaviour
{
    #region Public
    /// <summary>
    /// DropApple adds deltaTime times this to t each frame and moves the apple by the change in t
    /// squared, so after s seconds it has fallen (s*speed)^2: at 100, an 800 drop takes about 0.28
    /// s.
    /// </summary>
    public float AppleDropSpeed = 100f;
    public float AppleDropHeight = 800f;

    /// <summary>
    /// Horizontal units per second in KickApple; the height is the starting bounce amplitude, the
    /// frequence multiplies t inside the sine, and the attenuation is the share of amplitude lost
    /// at each bounce.
    /// </summary>
    public float AppleKickSpeed = 100f;
    public float AppleKickHeight = 200f;
    public float AppleKickFrequence = 3f;
    public float AppleKickAttenuation = 0.3f;

    /// <summary>
    /// Reset sets the food's x and y scale to FoodZoom; ZoomFoodOut waits FoodZoomDelay seconds,
    /// then shrinks it to 1.
    /// </summary>
    public float FoodZoom = 2f;
    public float FoodZoomDelay = 1f;
    public float FoodZoomSpeed = 0.5f;

    /// <summary>
    /// Trap speeds are units per frame, since the drop loops translate without deltaTime; the
    /// acceleration factor is doubled both ways for the trap, and used once up and four times down
    /// for the drop group.
    /// </summary>
    public float TrapMinDropSpeed = 0.4f;
    public float TrapMaxDropSpeed = 7f;
    public float TrapDropAcceleration = 0.01f;
    public float TrapDropHeight = 300f;
    #endregion

    #region Private
    /// <summary>
    /// The start positions that Reset puts back, taken once in Awake, before anything moves.
    /// </summary>
    private Vector2 appleTranslation;
    private float trackStartPos;
    private float dropStartPos;
    #endregion

    private Transform apple;
    private Transform applePosition;
    private Transform poofObjects;
    private Transform food;
    private Transform dropObjects;
    private Transform trap;
    private ParticleSystem leaves;

    // Use this for initialization
    protected void Awake()
    {
        var objsMexem = this.transform.FindChild("ObjetosMexem");
        this.apple = objsMexem.FindChild("Maca");
        this.applePosition = objsMexem.FindChild("PosicaoMaca");

        this.poofObjects = this.transform.FindChild("ObjetosSomem");
        this.food = this.poofObjects.FindChild("PilhaComida");

        this.leaves = objsMexem.FindChild("ExplodeFolhas").particleSystem;

        // Drop Scene
        this.dropObjects = this.transform.FindChild("MoveBaixo");
        this.trap = objsMexem.FindChild("PersonagensPresos").FindChild("Armadilha");

        this.appleTranslation.x = this.apple.localPosition.x;
        this.appleTranslation.y = this.apple.localPosition.y;
        this.trackStartPos = this.trap.localPosition.y;
        this.dropStartPos = this.dropObjects.localPosition.y;
    }


    /// <summary>
    /// Drop the trap 
    /// </summary>
    /// <returns></returns>
    protected IEnumerator DropTrap()
    {
        // The end point and the loop test both use the drop group's y, not the trap's, so the trap
        // moves only while DropObjects, started on the same frame, is still lowering that group.
        var finalPos = this.dropObjects.localPosition.y - TrapDropHeight;
        // This marker starts at the target and rises by the current speed on each accelerating
        // frame; while the group is above it speed grows, after that it shrinks toward the
        // minimum.
        var currentPos = finalPos;
        var speed = this.TrapMinDropSpeed;
        var newSpeed = speed;

        while (this.dropObjects.localPosition.y > finalPos)
        {
            this.trap.Translate(0, -speed, 0);
            newSpeed = speed;

            // If passed the "slow part"...
            if (this.dropObjects.localPosition.y > currentPos)
            {
                // ... And are not maxed out, then accelerate.
                if (speed < this.TrapMaxDropSpeed)
                {
                    // With defaults each accelerating frame multiplies speed by 1.02, so 0.4
                    // reaches 7 in about 145 frames; the check precedes the multiply, so speed can
                    // end one step past the maximum.
                    newSpeed = newSpeed * (1 + (this.TrapDropAcceleration * 2));
                    currentPos += speed;
                }
            }
            else
            {
                if (speed > this.TrapMinDropSpeed)
                {
                    newSpeed = newSpeed * (1 - (this.TrapDropAcceleration * 2));
                }
            }

            speed = newSpeed;

            yield return null;
        }
    }

    /// <summary>
    /// Drop "hand and object", from scene
    /// </summary>
    /// <returns></returns>
    protected IEnumerator DropObjects()
    {
        var finalPos = this.dropObjects.localPosition.y - TrapDropHeight;
        var currentPos = finalPos;
        var speed = this.TrapMinDropSpeed;
        var newSpeed = speed;

        float position;
        // Position is read before the translate, so the comparisons use where the group stood at
        // the start of the frame.
        while ((position = this.dropObjects.localPosition.y) > finalPos)
        {
            this.dropObjects.Translate(0, -speed, 0);
            newSpeed = speed;

            // If passed the "slow part"...
            if (position > currentPos)
            {
                // ... And are not maxed out, then accelerate.
                if (speed < this.TrapMaxDropSpeed)
                {
                    newSpeed = newSpeed * (1 + (this.TrapDropAcceleration));
                    currentPos += speed;
                }
            }
            else
            {
                if (speed > this.TrapMinDropSpeed)
                {
                    // With the default acceleration this factor is 0.96, about 70 frames to fall
                    // from 7 back to 0.4.
                    newSpeed = newSpeed * (1 - (this.TrapDropAcceleration * 4));
                }
            }

            speed = newSpeed;

            yield return null;
        }
    }


    /// <summary>
    /// Zoom out the food
    /// </summary>
    /// <returns></returns>
    protected IEnumerator ZoomFoodOut()
    {
        yield return new WaitForSeconds(this.FoodZoomDelay);

        var currentZoom = this.food.localScale.x;
        var finalZoom = 1;

        float t = 0f;
        float speed = 0f;
        float s0 = 0;

        // Ends on the first frame the x scale is at or below 1, so the last step can leave it
        // slightly under 1; only x and y shrink.
        while (currentZoom > finalZoom)
        {
            // t advances before speed grows, so the first frame changes nothing; after that each
            // frame's shrink is deltaTime times speed, which gains 0.005 per frame at the default
            // 0.5, about 0.005 scale per frame after one second at 60 fps.
            t += Time.deltaTime * speed;
            speed += 0.01f * this.FoodZoomSpeed;

            var s1 = t;
            var ds = s1 - s0;
            s0 = s1;

            this.food.localScale -= new Vector3(ds, ds, 0);
            currentZoom = this.food.localScale.x;

            yield return null;
        }

        Debug.Log("End drop");

        // Wait a little to start leaves particle
        yield return new WaitForSeconds(1f);
        this.leaves.Play();

        yield return new WaitForSeconds(0.2f);
        this.poofObjects.gameObject.SetActive(false);
        this.apple.gameObject.SetActive(false);

        // After this, drop bobobo
        yield return new WaitForSeconds(2f);

        // Both start on the same frame, so they read the same drop-group y for their end point.
        this.StartCoroutine(this.DropTrap());
        this.StartCoroutine(this.DropObjects());
    }

    /// <summary>
    /// Drop apple in center of scene
    /// </summary>
    /// <returns></returns>
    protected IEnumerator DropApple()
    {
        yield return new WaitForSeconds(2f);

        var initialPos = this.apple.localPosition.y;
        var currentPos = initialPos;
        var finalPos = currentPos - this.AppleDropHeight;

        float t = 0f;

        float s0 = 0f;

        // Ends on the first frame the apple is at or below the target, so it can pass it by one
        // frame's step.
        while (currentPos > finalPos)
        {
            t += Time.deltaTime * this.AppleDropSpeed;

            var s1 = t * t;
            var ds = s1 - s0;
            s0 = s1;
            this.apple.Translate(0f, -ds, 0f);

            currentPos = this.apple.localPosition.y;

            yield return null;
        }

        this.StartCoroutine(this.KickApple());
    }

    /// <summary>
    /// Kick the apple to the plate! Weeeeeeeeeeeeeeeee
    /// 
    /// z = A * exp(-B * t) * cos(W * sqrt(1 - B ^ 2) * t + (FI))
    /// </summary>
    /// <returns></returns>
    protected IEnumerator KickApple()
    {
        var initialPos = this.apple.localPosition.x;
        var currentPos = initialPos;
        var finalPos = this.applePosition.localPosition.x;

        var initialY = apple.localPosition.y;
        var lastSign = 1f;
        var amp = this.AppleKickHeight;

        float t = 0f;
        float k0 = 0f;
        float s0 = 0f;

        bool calledNext = false;

        while (currentPos < finalPos)
        {
            t += Time.deltaTime;
            var s1 = t * this.AppleKickSpeed;
            var ds = s1 - s0;
            s0 = s1;

            // Attenuation
            var sin = Mathf.Sin(t * this.AppleKickFrequence);
            // The offset above the start height is abs(sin(t*frequence)) times amp, applied as a
            // per-frame difference; each sign flip, every pi/frequence seconds, cuts amp: with
            // defaults 200, 140, 98 about every 1.05 s.
            var sign = Mathf.Sign(sin);

            if (sign != lastSign)
            {
                amp *= 1 - this.AppleKickAttenuation;
            }

            var k1 = sin * sign * amp;
            var ks = k1 - k0;
            k0 = k1;
            lastSign = sign;

            this.apple.Translate(ds, ks, 0);
            currentPos = this.apple.localPosition.x;

            // The flag makes the food shrink start only once, on the first frame within 200 units
            // of the target x.
            if (!calledNext && currentPos + 200f > finalPos)
            {
                this.StartCoroutine(this.ZoomFoodOut());
                calledNext = true;
            }

            yield return null;
        }

        var finalY = this.apple.localPosition.y;
    }

    /// <summary>
    /// Drop apple, and then zoom out the food, play sr. leaf particle and show the bobobo
    /// </summary>
    public override void Play()
    {
        Debug.Log("Dropping apple");
        this.StartCoroutine(this.DropApple());
    }

    /// <summary>
    /// Reset apple position to initial position
    /// </summary>
    public override void Reset()
    {
        // Stopping first keeps a running stage from moving things after they are put back or
        // starting the next stage.
        this.StopAllCoroutines();

        var apple = new Vector3(this.appleTranslation.x, this.appleTranslation.y, this.apple.transform.localPosition.z);
        this.apple.transform.localPosition = apple;

        this.food.localScale = new Vector3(this.FoodZoom, this.FoodZoom, 1f);

        this.poofObjects.gameObject.SetActive(true);
        this.apple.gameObject.SetActive(true);

        apple = this.trap.localPosition;
        apple.y = this.trackStartPos;
        this.trap.localPosition = apple;

        apple = this.dropObjects.localPosition;
        apple.y = this.dropStartPos;
        this.dropObjects.localPosition = apple;
    }
}
