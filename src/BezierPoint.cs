/*
 * Holds a waypoint transform and its two Bezier handle positions for BezierPathManager.
 */
using UnityEngine;

[System.Serializable]
public class BezierPoint
{
    public Transform wp;
    public float bpOffsetAngle;
    public Vector3[] bp = new Vector3[2];
}
