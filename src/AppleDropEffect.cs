using UnityEngine;
using System.Collections;

public class AppleDropEffect : MovieEffectBehaviour
{
    /// <summary>
    /// Distance of the drop
    /// </summary>
    public float DropDistance = 600f;
    /// <summary>
    /// Multiplies time, so the distance fallen is (Speed*t)^2; at 100 and 0.02 s per frame the
    /// first step is 4 units.
    /// </summary>
    public float Speed = 100f;

    protected float translation;
    protected Transform apple;


    protected void Awake()
    {
        this.apple = this.transform.FindChild("ObjetosMexem").FindChild("Maca");
        // The start height that Reset puts back, taken once before anything moves.
        this.translation = this.apple.localPosition.y;
    }

    protected IEnumerator DropApple()
    {
        float currentPos = this.apple.localPosition.y;
        float finalPos = currentPos - this.DropDistance;

        float t = 0f;

        float s0 = 0f;

        // The last step can overshoot DropDistance, because the loop stops only after passing
        // finalPos.
        while (currentPos > finalPos)
        {
            t += Time.deltaTime * Speed;

            var s1 = t * t;
            var ds = s1 - s0;
            s0 = s1;
            this.apple.Translate(0f, -ds, 0f);

            currentPos = this.apple.localPosition.y;

            yield return null;
        }
    }

    /// <summary>
    /// Start apple droping
    /// </summary>
    public override void Play()
    {
        this.StartCoroutine(this.DropApple());
    }

    /// <summary>
    /// Put the apple back in its place
    /// </summary>
    public override void Reset()
    {
        // A drop still running stops here, so the apple stays where it is put back.
        this.StopAllCoroutines();
        // Only y is restored; x and z stay where they are.
        var apple = this.apple.transform.localPosition;
        apple.y = this.translation;
        this.apple.transform.localPosition = apple;
    }
}
