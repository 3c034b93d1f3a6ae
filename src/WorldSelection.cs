/*
 * Drives the world menu: each child of this transform that has a tk2dUIItem is a world button
 * whose name holds an integer after ':' and matches a child of LevelCards by name. Setup asks each
 * card whether it is locked, shows the locker and tints the world, and records the lock per index.
 * Clicking an unlocked world stores its index, unselects every other world, fades in the backdrop,
 * slides that world's cards down and turns on its pulsers; Clear unselects all and fades the
 * backdrop out.
 */
using System.Collections.Generic;

using System;
using Greensock;
using Greensock.Easing;

using UnityEngine;

public class WorldSelection : MiniIniMoBehaviour
{
    #region Public
    public GameObject fundoBotoes;
    public GameObject WorldPath;
    public Transform CameraMenu;
    public Transform LevelCards;
    #endregion

    private CameraMenuController camController;
    /// <summary>
    /// Start and Clear set 0, and OnButtonClick switches the camera to level selection only when
    /// this is 0 at click time.
    /// </summary>
    private int _selectedWorld;
    private tk2dBaseSprite fundoBotoesSprite;

    /// <summary>
    /// alpha is the backdrop's alpha read in Start and faded up to on select; progress is the
    /// tweened value each onUpdate copies into the sprite alpha.
    /// </summary>
    private float alpha, progress;
    /// <summary>
    /// Dictionary.Add throws on a repeated index, which is why Setup clears this first.
    /// </summary>
    private IDictionary<int, bool> worldLocks;

    private Transform moveableContainer;

    private int SelectedWorld
    {
        get { return _selectedWorld; }
        // Every assignment also writes the PlayerPrefs key "World", even an unchanged value.
        set
        {
            _selectedWorld = value;
            // Armazena no savefile
            PlayerPrefs.SetInt("World", value);
        }
    }

    // Use this for initialization
    private void Awake()
    {
        this.camController = this.CameraMenu.GetComponent<CameraMenuController>();
        this.fundoBotoesSprite = this.fundoBotoes.GetComponent<tk2dBaseSprite>();
        this.worldLocks = new Dictionary<int, bool>();
    }

    // Use this for initialization
    private void Start()
    {
        this.Setup();
        this.SelectedWorld = 0;
        this.fundoBotoes.SetActive(false);
        this.alpha = this.fundoBotoesSprite.color.a;
    }

    /// <summary>
    /// Setup all world buttons
    /// </summary>
    public void Setup()
    {
        this.worldLocks.Clear();
        foreach (Transform world in this.transform)
        {
            var button = world.GetComponent<tk2dUIItem>();
            if (button == null) continue;

            var levelCard = this.LevelCards.FindChild(button.name).GetComponent<DemoLevelSelection>();
            // The card's Setup result is used as the world's locked flag.
            var locked = levelCard.Setup();
            this.moveableContainer = world.FindChild("Moveable");
            var locker = this.moveableContainer.FindChild("Locker");
            locker.gameObject.SetActive(locked);

            // Toggle lock sprite visibility
            var spr = locker.GetComponent<tk2dBaseSprite>();
            // A locked world is tinted with the locker's own color, an unlocked one white; the
            // recursion also recolors the locker, so its color is put back after.
            var previousColor = spr.color;
            this.SetColorRecursive(this.moveableContainer, locked ? previousColor : Color.white);
            spr.color = previousColor;

            // Store for world lock status
            var currentWorld = button.name.Split(':');
            // A name like "x:3" gives 3; a name without ':' or with a non-integer after it throws.
            var index = Convert.ToInt32(currentWorld[1]);
            this.worldLocks.Add(index, locked);
        }
    }

    private void SetColorRecursive(Transform target, Color color)
    {
        var spr = target.GetComponent<tk2dBaseSprite>();
        if (spr != null)
        {
            spr.color = color;
        }

        foreach (Transform child in target)
        {
            this.SetColorRecursive(child, color);
        }
    }

    /// <summary>
    /// Black glow appears, and world´s light appears
    /// </summary>
    /// <param name="worldTransform"></param>
    public void SelectWorld(Transform worldTransform)
    {
        var currentWorld = worldTransform.transform.name.Split(':');
        var index = Convert.ToInt32(currentWorld[1]);

        //Primeiro, selecciona o mundo 
        if (!this.fundoBotoes.gameObject.activeSelf)
        {
            // Starting the fade from alpha 0 makes the backdrop tween from transparent up to the
            // stored alpha over one second.
            var color = this.fundoBotoesSprite.color;
            color.a = 0;
            this.fundoBotoesSprite.color = color;

            this.progress = 0;
            this.fundoBotoes.SetActive(true);


            To(this, 1.0d, new
            {
                progress = this.alpha,
                ease = Linear.ease,
                onUpdate = new Action<object>((p) =>
                {
                    color = this.fundoBotoesSprite.color;
                    color.a = this.progress;
                    this.fundoBotoesSprite.color = color;
                })
            });
        }

        var world = worldTransform.FindChild("Luz");
        world.gameObject.SetActive(true);

        var glow = worldTransform.FindChild("GlowTras");
        glow.gameObject.SetActive(true);

        // Levels / Demos
        var Levels = this.LevelCards.FindChild(worldTransform.name);
        Levels.gameObject.SetActive(true);

        // Tweens of this world are killed under the same name that tags the new tween.
        this.KillTweensOf(worldTransform.name);
        To(Levels, 1.0, new
        {
            localPosition = new Vector3(Levels.localPosition.x, -330, Levels.localPosition.z),
            delay = 0.5d,
            ease = new CustomBounceInOut(0.00d, 0.15, 0.3, 0, 0.026, -0.1),
        }, worldTransform.name);

        var mObj = worldTransform.FindChild("Moveable");
        this.ToggleTransformPulser(mObj, true);
    }

    /// <summary>
    /// Black glow disappear, and world´s light disappear
    /// </summary>
    /// <param name="worldTransform"></param>
    private void UnSelectWorld(Transform worldTransform)
    {
        var world = worldTransform.FindChild("Luz");
        world.gameObject.SetActive(false);

        var glow = worldTransform.FindChild("GlowTras");
        glow.gameObject.SetActive(false);

        // Levels
        var Levels = this.LevelCards.FindChild(worldTransform.name);

        this.KillTweensOf(worldTransform.name);
        // The cards slide up to y 300 and are deactivated only when the tween completes.
        To(Levels, 1.0d, new
        {
            localPosition = new Vector3(Levels.localPosition.x, 300f, Levels.localPosition.z),
            onComplete = new Action<object>((p) =>
            {
                Levels.gameObject.SetActive(false);
            })
        }, worldTransform.name);

        // Disable pulsating objects for inactive buttons
        var mObj = worldTransform.FindChild("Moveable");
        this.ToggleTransformPulser(mObj, false);
    }

    private void ToggleTransformPulser(Transform obj, bool activate)
    {
        var pulser = obj.GetComponent<TransformPulser>();
        if (pulser != null)
        {
            pulser.IsActive = activate;
        }

        foreach (Transform item in obj)
        {
            this.ToggleTransformPulser(item, activate);
        }
    }

    private void CheckSelected()
    {
        foreach (Transform world in this.transform)
        {
            var tmp = world.name.Split(':');
            var index = Convert.ToInt32(tmp[1]);

            // Worlds already unselected get the same slide-up again, ending at y 300 and inactive.
            if (index != this.SelectedWorld)
            {
                this.UnSelectWorld(world);
            }
        }
    }

    /// <summary>
    /// Any world button, is clicked. Animations follows
    /// </summary>
    /// <param name="tk2dUiItem"></param>
    public void OnButtonClick(tk2dUIItem tk2dUiItem)
    {
        var tmp = tk2dUiItem.name.Split(':');
        var index = Convert.ToInt32(tmp[1]);

        // Don't allow locked worlds to be selected
        if (this.worldLocks[index])
        {
            return;
        }

        // Move camera to levels
        if (this.SelectedWorld == 0)
        {
            this.camController.SetState(CameraMenuController.CameraStates.LevelSelection);
        }

        // Play sound
        if (this.SelectedWorld != index)
            AudioController.Play(tk2dUiItem.name);

        // The index is stored before CheckSelected so the clicked world is not unselected.
        this.SelectedWorld = index;
        this.CheckSelected();
        this.SelectWorld(tk2dUiItem.transform);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Clear()
    {
        this.SelectedWorld = 0;

        // The fade-out starts from the backdrop's current alpha and reaches 0 in half a second,
        // then hides it.
        this.progress = this.fundoBotoesSprite.color.a;
        To(this, 0.5d, new
        {
            progress = 0,
            ease = Linear.ease,
            onUpdate = new Action<object>((p) =>
            {
                var color = this.fundoBotoesSprite.color;
                color.a = this.progress;
                this.fundoBotoesSprite.color = color;
            }),
            onComplete = new Action<object>((p) =>
            {
                this.fundoBotoes.SetActive(false);
            })
        });

        this.CheckSelected();
    }
}
