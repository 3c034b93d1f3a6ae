/*
 * Opens and closes a bridge made of a left and a right board that grow toward each other. GoTo
 * tweens three things together: the tiled sprite width, the board end position and the end
 * collider's size and center. Execute toggles the bridge as a command. A checkpoint save records
 * the current state, or StartingState when the last command asked to ignore checkpoints, and a
 * load jumps back to that state at once.
 */
using System.Collections.Generic;
using Greensock.Core;
using UnityEngine;

public class BridgeControler : TrackableBehaviour, Assets.Scripts.Core.ICommand
{
    /// <summary>
    /// Closed is 0 and Opened is 1, so GoToNext toggles with (state + 1) % 2.
    /// </summary>
    public enum BridgeStates { Closed, Opened };

    protected static readonly Greensock.Easing.Ease easeOut = Greensock.Easing.Quad.easeOut;
    protected static readonly Greensock.Easing.Ease easeInOut = Greensock.Easing.Quad.easeInOut;

    [Range(0, 5)]
    public float Duration = 2;
    public BridgeStates StartingState;
    public bool IsOneSided;
    public string MovingSound = "PortaPedra";
    public string StopSound = "Batida";

    protected PoolableReference<AudioObject> movingAO;
    protected PoolableReference<AudioObject> stopAO;
    protected Transform leftBoard;
    protected Transform leftBoardEdge;
    protected Transform leftBoardContactPoint;
    protected Transform leftBoardTiled;
    protected Transform rightBoard;
    protected Transform rightBoardEdge;
    protected Transform rightBoardContactPoint;
    protected Transform rightBoardTiled;
    protected tk2dTiledSprite leftBoardTiledSprite;
    protected tk2dTiledSprite rightBoardTiledSprite;
    protected BridgeStates currentState;
    protected bool isTweening;

    /// <summary>
    /// This is the state snapshot taken at a checkpoint. cpIgnore, set from the last Execute, makes
    /// the snapshot use StartingState instead.
    /// </summary>
    protected BridgeStates cpState;
    protected bool cpIgnore;

    void Start()
    {
        movingAO = new PoolableReference<AudioObject>();
        stopAO = new PoolableReference<AudioObject>();
        
        leftBoard = transform.Find("RampaEsquerda");
        leftBoardEdge = leftBoard.Find("PontePonta");
        leftBoardContactPoint = leftBoardEdge.Find("ContactPoint");
        leftBoardTiled = leftBoard.Find("PonteTiled");
        leftBoardTiledSprite = leftBoardTiled.GetComponent<tk2dTiledSprite>();
        
        rightBoard = transform.Find("RampaDireita");
        rightBoardEdge = rightBoard.Find("PontePonta");
        rightBoardContactPoint = rightBoardEdge.Find("ContactPoint");
        rightBoardTiled = rightBoard.Find("PonteTiled");
        rightBoardTiledSprite = rightBoardTiled.GetComponent<tk2dTiledSprite>();

        // A one-sided bridge collapses the right board to zero width and hides its end sprite, so
        // only the left board crosses the gap.
        if (IsOneSided)
        {
            Transform spr = rightBoardEdge.Find("PonteSprite");
            rightBoardTiledSprite.dimensions = new Vector2(0, rightBoardTiledSprite.dimensions.y);
            rightBoardEdge.transform.localPosition = Vector3.zero;
            spr.gameObject.SetActive(false);
        }

        // The start state is applied instantly: zero duration and no sounds.
        GoTo(StartingState, true);
    }

    protected override void SaveState()
    {
        base.SaveState();
        cpState = cpIgnore ? StartingState : currentState;
    }

    protected override void LoadState()
    {
        base.LoadState();
        // Running tweens and the moving sound are stopped before the instant jump, so an
        // unfinished tween cannot overwrite the restored state.
        Stop(movingAO);
        KillAllTweens();
        GoTo(cpState, true);
    }

    protected void GoTo(BridgeStates stop, bool instant = false)
    {
        double duration = instant ? 0 : Duration;

        float contactPointX = 0;
        float distance = 0;
        float maxPosition = 0;
        // When closing, each board extends to the meeting point less its contact offset. For
        // example, boards at x -200 and 200 give 400, halved to 200 for two boards. Contact points
        // at 10 and 10 then give an extension of 190. Opened leaves maxPosition at 0, so the
        // boards retract fully.
        if (stop == BridgeStates.Closed)
        {
            float rightBoardX = rightBoard.transform.localPosition.x;
            float leftBoardX = leftBoard.transform.localPosition.x;
            maxPosition = Mathf.Abs(rightBoardX - leftBoardX);
            distance = IsOneSided ? maxPosition : maxPosition / 2;
            contactPointX = IsOneSided ? leftBoardContactPoint.localPosition.x : (leftBoardContactPoint.localPosition.x + rightBoardContactPoint.localPosition.x) / 2;
            maxPosition = distance - contactPointX;
        }

        currentState = stop;

        Greensock.Easing.Ease ease = easeOut;
        // Reversing mid-move kills the running tweens and restarts with ease-in-out from the
        // current values.
        if (isTweening)
        {
            ease = easeInOut;
            KillAllTweens();
        }
        isTweening = true;
        if (!instant) Play(movingAO, MovingSound);

        List<object> objects = new List<object> { leftBoardTiledSprite };
        if (!IsOneSided) objects.Add(rightBoardTiledSprite);
        // Only this sprite tween carries onComplete. It publishes State, swaps the moving sound
        // for the stop sound when the move was not instant, and clears isTweening.
        To(objects, 
            duration,
            new {
                dimensions = new Vector2(maxPosition, 30),
                // Easing
                ease,
                // Callback
                onComplete = new System.Action<object>((p) => 
                {
                    State = (int)currentState;
                    if (!instant)
                    {
                        Stop(movingAO);
                        Play(stopAO, StopSound);
                    }
                    isTweening = false;
                })
            }
        );
        objects = new List<object>{ leftBoardEdge };
        if (!IsOneSided) objects.Add(rightBoardEdge);
        // The board ends travel to the tip of the tiled sprite.
        To(objects,
            duration,
            new
            {
                localPosition = new Vector3(maxPosition, 0, 0),
                ease
            }
        );

        objects = new List<object> { leftBoardEdge.collider };
        if (!IsOneSided) objects.Add(rightBoardEdge.collider);
        // The collider spans from the end back to the board origin: the size is maxPosition wide
        // and the center is offset by -maxPosition / 2.
        To(objects, 
            duration,
            new
            {
                size = new Vector3(maxPosition, 19, 500),
                center = new Vector3(-maxPosition/2, -7.28f, 0),
                ease
            }
        );
    }

    protected void GoToNext(bool instant = false)
    {
        // For example, Closed (0) gives 1, which is Opened, and Opened (1) gives 0, which is
        // Closed.
        int nextIndex = ((int)currentState + 1) % 2;
        GoTo((BridgeStates)nextIndex, instant);
    }

    public void Execute(object data)
    {
        // Non-dictionary data leaves cpIgnore as it was. A missing "@ignoreCheckpoint" key reads
        // as false.
        var dict = data as IDictionary<string, object>;
        if (dict != null)
        {
            cpIgnore = System.Convert.ToBoolean(dict.GetIfContains("@ignoreCheckpoint", false));
            Debug.Log("ignore " + cpIgnore);
        }
        GoToNext();
    }
}
