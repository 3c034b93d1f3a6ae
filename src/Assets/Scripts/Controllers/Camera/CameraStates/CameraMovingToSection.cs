/*
 * Pans the camera across a section as a chain of legs while the state is not interruptable. Begin
 * pushes the legs onto a stack in reverse order, with Stop at the bottom, and runs the first one.
 * Each GoTo records the horizontal and vertical offsets, the duration and the start position of
 * one leg. Update moves the camera along those offsets with the leg's easing curves and pops the
 * next leg when the leg's time reaches 1. The final Stop restores interruptability and returns
 * control to the controller.
 */
using System;
using Assets.Scripts.Core.StateMachine;
using UnityEngine;
using Extensions = Greensock.Core.Extensions;
using Greensock.Easing;
using System.Collections.Generic;

namespace Assets.Scripts.Controllers.Camera.CameraStates
{
    public class CameraMovingToSection : CameraSate
    {
        private float           speed;
        private Section         section;

        private Ease            easeX;
        private Ease            easeY;

        private float           time;
        private float           duration;
        private float           dX, dY;
        private Vector3         startPosition;
        /// <summary>
        /// The stack runs the last pushed leg first, and Stop sits at the bottom so it runs after
        /// every leg.
        /// </summary>
        private Stack<Action>   nextSteps;

        private bool            camAtLeftEdge;
        private Rect            secBoundaries;
        private float           targetHeight;
        private readonly bool   doLevelPanorama;

        public readonly float   Epslon = 0.1f;
        public float            SmoothFactor = 8f;

        public CameraMovingToSection(CameraController controller, Section section, float speed = 500f, float height = 0.5f, bool doLevelPanorama = true, Ease ease = null) : base(controller)
        {
            // Speed is in world units per second. The clamp keeps it at 5 or more, so duration =
            // |dX| / speed never divides by zero.
            this.speed            = Mathf.Clamp(speed, 5f, 2000f);
            this.section          = section;
            this.easeX            = ease ?? Quad.easeInOut;
            this.targetHeight     = height;
            this.doLevelPanorama  = doLevelPanorama;
            this.nextSteps        = new Stack<Action>();
        }

        public override void Begin()
        {
            IsInterruptable = false;
            secBoundaries = section.Boundaries;
            Rect camBoundaries = controller.GetCamBoundaries();
            // The start edge is the section edge on the camera's side, and the end edge is the far
            // one.
            camAtLeftEdge = camBoundaries.center.x < secBoundaries.center.x;

            nextSteps.Push(Stop);

            // The panorama runs only when the section is more than 100 units wider than the view.
            // For example, a section 800 wide and a view 600 wide gives 200, which qualifies.
            if (secBoundaries.width - camBoundaries.width > 100)
            {
                if (doLevelPanorama)
                {
                    // The legs run as center-top, end-middle, center-bottom, then start at
                    // targetHeight, then Stop.
                    nextSteps.Push(GoToStart(targetHeight, Sine.easeOut, Sine.easeInOut));
                    nextSteps.Push(GoToCenter(0, Sine.easeIn, Sine.easeOut));
                    nextSteps.Push(GoToEnd(0.5f, Sine.easeOut, Sine.easeIn));
                    nextSteps.Push(GoToCenter(1, Sine.easeIn, Sine.easeInOut));
                }
                else
                {
                    nextSteps.Push(GoToStart(targetHeight, Sine.easeOut, Sine.easeInOut));
                }
            }
            else
            {
                nextSteps.Push(GoToCenter(targetHeight, Sine.easeInOut, Sine.easeInOut));
            }

            // The first leg runs now, so Update finds its offsets and duration already set.
            nextSteps.Pop()();
        }

        public Action GoToEnd(float height, Ease easeX, Ease easeY)
        {
            return () => { GoTo(2, height, easeX, easeY); };
        }

        public Action GoToStart(float height, Ease easeX, Ease easeY)
        {
            return () => { GoTo(0, height, easeX, easeY); };
        }

        public Action GoToCenter(float height, Ease easeX, Ease easeY)
        {
            return () => { GoTo(1, height, easeX, easeY); };
        }

        /// <summary>
        /// Stop 0 lines up the camera with the start edge, 1 with the section center and 2 with the
        /// end edge. Height runs from 0 to 1 between the lowest and highest camera center that keep
        /// the view inside the section. For example, section y from 0 to 1000 and view height 400
        /// give startY 200 and endY 800, so height 0.5 gives 500.
        /// </summary>
        public void GoTo(int stop, float height, Ease easeX, Ease easeY)
        {
            this.easeX = easeX;
            this.easeY = easeY;
            bool isCenter = stop == 1;
            bool isLeftTarget = !isCenter && ((camAtLeftEdge && stop == 0) || (!camAtLeftEdge && stop == 2));
            Rect      camBoundaries = controller.GetCamBoundaries();
            float     leftDif = secBoundaries.xMin - camBoundaries.xMin;
            float     rightDif = secBoundaries.xMax - camBoundaries.xMax;
            float     centerDif = secBoundaries.center.x - camBoundaries.center.x;
            float     endY = secBoundaries.yMax - camBoundaries.height * 0.5f;
            float     startY = secBoundaries.yMin + camBoundaries.height * 0.5f;
            float     targetY = startY + (endY - startY) * height;
            float     difX = isCenter ? centerDif : isLeftTarget ? leftDif : rightDif;
            time              = 0;
            dX                = difX;
            dY                = targetY  - camBoundaries.center.y;
            // Duration depends only on horizontal distance. When dX is 0, Update moves on at once
            // without applying dY.
            duration          = Mathf.Abs(dX) / speed;
            // Each leg starts from where the camera is now, so consecutive legs chain.
            startPosition     = controller.CameraPosition;
        }

        public void Stop()
        {
            IsInterruptable = true;
            controller.Stop();
        }

        public override void Update()
        {
            // Each frame the position is rebuilt from the leg's start plus the eased offset, not
            // added to the previous frame's position.
            Vector3   newVector = new Vector3(startPosition.x, startPosition.y, startPosition.z);
            if (duration == 0)
            {
                nextSteps.Pop()();
                return;
            }
            // Time is normalized to the leg. For example, a 2 s leg advances 0.01 per 0.02 s
            // frame.
            time += Time.deltaTime / duration;
            double    ratioX = easeX.getRatio(time);
            double    ratioY = easeY.getRatio(time);
            float     diffX = dX * (float)ratioX;

            // An axis whose eased offset is NaN stays at its start value.
            if(!float.IsNaN(diffX))
                newVector.x += diffX;
            
            float     diffY = dY * (float)ratioY;
            if ( !float.IsNaN(diffY))
                newVector.y += diffY;

            controller.CameraPosition = newVector;
            controller.Invalidate();

            if (time >= 1)
            {
                nextSteps.Pop()();
            }
        }
    }
}
