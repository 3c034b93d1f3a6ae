/*
 * A collectible that the player picks up on contact. On pickup it plays a sound and particles,
 * stops its pulsers, disables its collider and fades the sprite and light over 0.3 s, then
 * publishes State. It registers with the game menu at Start. Checkpoints save the consumed flag
 * and restore visibility and collision from it.
 */
using Greensock;
using Assets.Scripts.Model;
using UnityEngine;
using Assets.Scripts.Managers;
using Assets.Scripts.View;

[ExecuteInEditMode]
public class CandyController : TrackableBehaviour
{
    public Candies   CandyType = Candies.Lollypop;
    [HideInInspector]
    public bool      WasConsumed;
    public int       CandyId;
    private GameMenuController gameMenu;
    private ParticleSystem particle;
    private tk2dSprite sprite;
    private tk2dBaseSprite lightSprite;
    private ColorPulser colorPulser;
    private TransformPulser transformPulser;
    private float initialLightAlpha;
    private float initialAlpha;
    /// <summary>
    /// progress is tweened from 1 to 0 and scales both starting alphas.
    /// </summary>
    private float progress = 1;
    private bool cpConsumed;

    public tk2dSprite Sprite
    {
        get { return sprite; }
    }

    // Use this for initialization
    void Start ()
    {
        particle            = transform.FindChild("particula").particleSystem;
        sprite              = transform.GetComponent<tk2dSprite>();
        Transform light     = transform.FindChild("Luz");
        lightSprite         = light.GetComponent<tk2dBaseSprite>();
        initialLightAlpha   = lightSprite.color.a;
        initialAlpha        = sprite.color.a;
        transformPulser     = GetComponent<TransformPulser>();
        colorPulser         = light.GetComponent<ColorPulser>();
        gameMenu            = Managers.Get<ControllerManager>().GameMenu;
        gameMenu.RegisterCandy(this);
        SetSprite();
    }

    private void SetSprite()
    {
        // The sprite is picked by the enum name, for example "Lollypop".
        sprite.SetSprite(CandyType.ToString());
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects carrying a Character component collect the candy.
        if (other.gameObject.GetComponent<Character>() != null )
        {
            AudioController.Play("Coletavel");
            particle.Play();
            colorPulser.IsActive = false;
            transformPulser.IsActive = false;
            collider.enabled = false;
            
            progress = 1;
            TweenNano.to(this, 0.3, new 
            {
                progress = 0,
                onUpdate = new System.Action<object>((p) => 
                { 
                    Color c = sprite.color;
                    c.a = initialAlpha * progress;
                    sprite.color = c;
                    c = lightSprite.color;
                    c.a = initialLightAlpha * progress;
                    lightSprite.color = c;
                }),
                onComplete = new System.Action<object>((p) => State = WasConsumed ? 1 : 0)
            });
            WasConsumed = true;
        }
    }

    protected override void SaveState()
    {
        base.SaveState();
        cpConsumed = WasConsumed;
    }

    protected override void LoadState()
    {
        base.LoadState();
        // A consumed candy stays hidden and cannot be touched again. An unconsumed one gets its
        // pulsers, collider and sprite alpha back.
        colorPulser.IsActive = !cpConsumed;
        transformPulser.IsActive = !cpConsumed;
        collider.enabled = !cpConsumed;
        Color c = sprite.color;
        c.a = cpConsumed ? 0 : initialAlpha;
        sprite.color = c;
        WasConsumed = cpConsumed;
    }
}
