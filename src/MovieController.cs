using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Introduction movie controller. waits some time and move thorugh the scene until stop.
/// </summary>
public class MovieController : MiniIniMoBehaviour
{
    /// <summary>
    /// For each scene list
    /// </summary>
    [Serializable]
    public class SceneInfo
    {
        /// <summary>
        /// The width of a scene
        /// </summary>
        public float Width;
        /// <summary>
        /// The initial width of a slow part of a scene
        /// </summary>
        public float SlowWidth;
        /// <summary>
        /// The speed of a common part of a scene
        /// </summary>
        public float MinSpeed;
        /// <summary>
        /// The maximum speed when needed
        /// </summary>
        public float MaxSpeed;
        /// <summary>
        /// The acceleration speed when needed
        /// </summary>
        public float Acceleration;
        /// <summary>
        /// The effect that this scene trigger in some time after scene starts
        /// </summary>
        public MovieEffectBehaviour Effect;
        /// <summary>
        /// Delay in seconds after the scene start to trigger the effect
        /// </summary>
        public double SceneEffectDelay;
    }

    /// <summary>
    /// List of scenes to play
    /// </summary>
    public SceneInfo[] Scenes;

    /// <summary>
    /// Hold the delay to be called after the last scene plays
    /// </summary>
    private float postMovieDelay;
    /// <summary>
    /// Scenes scroll left, so the container's x only decreases while scenes play and GoBack moves
    /// it back up to originalPosition.
    /// </summary>
    private Transform movieContainer;
    private float originalPosition;
    private bool isStopping;

    private IList<MovieEffectBehaviour> effectsLoaded;

    // Use this for initialization
    private void Awake()
    {
        this.movieContainer = this.transform.FindChild("CenasMovem");

        // Make new list to hold effects played
        this.effectsLoaded = new List<MovieEffectBehaviour>();
    }

    // Use this for initialization
    private void Start()
    {

    }

    public void PlayMovie(float postMovieDelay, Action callback)
    {
        this.postMovieDelay = postMovieDelay;
        // Captured on every play, so GoBack returns to wherever the container stood when this call
        // was made.
        this.originalPosition = this.movieContainer.localPosition.x;
        this.isStopping = false;

        // Wait before play first scene
        StartCoroutine(this.PlayScenes(callback));
    }

    public void StopMovie(Action callback)
    {
        StartCoroutine(this.GoBack(callback));
    }

    /// <summary>
    /// Cicles through the scenes moving the container backwards the initial position
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    private IEnumerator GoBack(Action callback)
    {
        // Get new position
        var currentPosition = this.movieContainer.localPosition.x;
        var finalPosition = this.originalPosition;

        // PlayScenes checks this flag (cleared by PlayMovie) after every frame it forwards, stops
        // scrolling and runs its own callback, so a stop can notify two callbacks.
        this.isStopping = true;

        // Move back to initial position
        float speed = 0;
        float t = 0;
        float s0 = 0;

        // Ends only once x reaches originalPosition; the last frame can overshoot, which is why
        // the position is snapped back afterwards.
        while (currentPosition < finalPosition)
        {
            t += Time.deltaTime;

            // Wait untill the desired speed is reached (begin)
            var desiredSpeed = 1f;
            // With no touch the return runs at 15, and a touch with fingerId 2 raises it to 45;
            // any other touch leaves it at 1.
            if (Input.touchCount == 0)
            {
                desiredSpeed = 15f;
            }
            else
            {
                foreach (var touch in Input.touches)
                {
                    // Any finger touched outside the button
                    if (touch.fingerId == 2)
                    {
                        desiredSpeed = 45f;
                        break;
                    }
                }
            }

            // Adjust the speed
            speed = speed + (desiredSpeed - speed) * 0.05f;
            // The step is t*speed minus the previous total, so the movement per frame grows with
            // both time and speed rather than only with the eased speed.
            float s1 = t * speed;
            float ds = s1 - s0;
            s0 = s1;
            // End
            this.movieContainer.Translate(ds, 0, 0);
            currentPosition = this.movieContainer.localPosition.x;
            yield return null;
        }
        this.movieContainer.localPosition = new Vector3(this.originalPosition, 0, 0);

        // Wait a delay time
        if (this.postMovieDelay > 0)
            yield return new WaitForSeconds(this.postMovieDelay);

        // Stop all effects loaded (sometimes the will stay loaded)
        foreach (var ef in this.effectsLoaded)
        {
            ef.Reset();
        }
        // Emptied, so a later stop resets only the effects of its own play.
        this.effectsLoaded.Clear();

        // Notify caller
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Play all scenes together with their path
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayScenes(Action callback)
    {
        // The fixed three-second pause before the first scene is separate from postMovieDelay.
        yield return new WaitForSeconds(3f);

        foreach (var scene in this.Scenes)
        {
            // Play each scene
            var sceneElements = PlayScene(scene);
            // Scenes are advanced by hand instead of with a nested coroutine so the stop flag can
            // be checked between frames.
            while (sceneElements.MoveNext())
            {
                yield return sceneElements.Current;

                // Stop execution if stopping requested
                if (this.isStopping)
                {
                    if (callback != null)
                        callback();
                    yield break;
                }
            }
        }

        // Wait a delay time for the finale scene
        yield return new WaitForSeconds(postMovieDelay);

        // Notify end of scenes
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Play the scene following it´s speed rules and path instruction
    /// </summary>
    /// <param name="scene"></param>
    /// <returns></returns>
    private IEnumerator PlayScene(SceneInfo scene)
    {
        // The "middle" of the scene
        var initialPos = this.movieContainer.localPosition.x - scene.Width;
        // The END of the "slow" part of the scene
        var slowPartEnd = initialPos + scene.SlowWidth;

        // Speed variables
        // Minimum speed in a normal part of it
        float speed = scene.MinSpeed;
        // New speed
        float newSpeed = 0;
        // Elapsed time of the scene
        float sceneElapsedTime = 0;
        // The effect plays once a scene: on its timer, or else when the scene reaches its end.
        bool effectPlayed = false;

        // Do until reach the povt where I need to speed up again
        while (true)
        {
            var currentPosition = this.movieContainer.localPosition.x;

            // When reach the mid position
            if (currentPosition <= initialPos)
            {
                // break this loop and play effect
                break;
            }

            // Moves a fixed amount per frame, not scaled by deltaTime, so the scroll speed depends
            // on frame rate.
            this.movieContainer.Translate(-speed, 0, 0);
            newSpeed = speed;

            // Before the "slow part"...
            if (currentPosition > slowPartEnd)
            {
                // ... And are not maxed out, then accelerate.
                if (speed < scene.MaxSpeed)
                {
                    newSpeed = newSpeed * (1 + (scene.Acceleration));
                    // While speeding up, the start of the slow zone moves forward by the distance
                    // covered, so braking starts later. For example, with MinSpeed 2 and
                    // Acceleration 0.1 the steps go 2, 2.2, 2.42 until MaxSpeed is reached.
                    slowPartEnd += speed;
                }
            }
            else
            {
                if (speed > scene.MinSpeed)
                {
                    // Inside the slow zone speed drops by the same factor each frame until it
                    // falls to MinSpeed or below.
                    newSpeed = newSpeed * (1 - (scene.Acceleration));
                }
            }

            speed = newSpeed;

            // Start timer
            sceneElapsedTime += Time.deltaTime;

            // A negative SceneEffectDelay turns off the timed trigger, and then the effect plays
            // only when the scene ends.
            if (!effectPlayed && scene.SceneEffectDelay >= 0 && sceneElapsedTime > scene.SceneEffectDelay)
            {
                // Play effect
                if (scene.Effect != null)
                {
                    scene.Effect.Play();
                    this.effectsLoaded.Add(scene.Effect);
                }
                effectPlayed = true;
            }

            yield return null;
        }

        // Play effect
        if (!effectPlayed && scene.Effect != null)
        {
            scene.Effect.Play();
            this.effectsLoaded.Add(scene.Effect);
        }

        // When the scene arrive at the mid, it stops
    }

    private void PlayFinale()
    {

    }
}
