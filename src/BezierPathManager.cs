/*
 * Builds a path of evenly spaced world positions from waypoint transforms joined by cubic Bezier
 * segments, and draws it as editor gizmos. When selected with showGizmos on, OnDrawGizmosSelected
 * clears pointList and calls CalculatePath. CalculatePath picks one handle from each end of every
 * consecutive BezierPoint pair, samples the segment through GetWayPoints and can smooth the result
 * with SmoothCurve, then stores it in waypoints. OnDrawGizmos marks the children and draws a
 * Catmull-Rom curve through waypoints with DrawCurved and GetPoint, which share gizmoPoints.
 * GetPositionOnPath reads waypoints by a 0 to 1 fraction.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

[Serializable]
public class BezierPathManager : MonoBehaviour
{
	
    /// <summary>
    /// Output of CalculatePath, read by DrawCurved and GetPositionOnPath; it keeps the last result
    /// between redraws.
    /// </summary>
    public Vector3[] waypoints;
    /// <summary>
    /// Above zero, CalculatePath runs the path through SmoothCurve, which returns Count *
    /// interpolations points.
    /// </summary>
    public int interpolations;


    //Its the separation between points of each segment.
    public float spacing = 1.0f;
    public GameObject waypointPrefab;

    /// <summary>
    /// Consecutive entries form one Bezier segment, from one waypoint's position to the next.
    /// </summary>
    public List<BezierPoint> points;
    private float radius = 0.4f;
    private Vector3 size = new Vector3(0.7f, 0.7f, 0.7f);
    public bool showGizmos;

    private Vector3[] gizmoPoints;
    public Color color1 = new Color(1.0f, 0.0f, 1.0f, 0.5f);
    public Color color2 = new Color(1.0f, 0.92156863f, 0.015686275f, 0.5f);
    public Color color3 = new Color(1.0f, 0.92156863f, 0.015686275f, 0.5f);

    /// <summary>
    /// Accumulates the points of all segments; GetWayPoints continues spacing from its last entry,
    /// so it must be emptied before each CalculatePath.
    /// </summary>
    private List<Vector3> pointList = new List<Vector3>();

    private void OnDrawGizmos()
    {
        foreach (Transform t in transform)
        {
            // Children with exactly these names are drawn as cubes in color1; every other child is
            // drawn as a wire sphere in color2.
            if (t.name == "WaypointStart" || t.name == "WaypointEnd")
            {
                Gizmos.color = color1;
                Gizmos.DrawWireCube(t.position, size);
            }
            else
            {
                Gizmos.color = color2;
                Gizmos.DrawWireSphere(t.position, radius);
            }
        }

        DrawCurved();
    }
    private void OnDrawGizmosSelected()
    {
        if (!showGizmos)
        {
            return;
        }
        // CalculatePath only appends, so without this the path would grow on every redraw.
        pointList.Clear();
        CalculatePath();

        Gizmos.color = Color.red;
        for (int i = 0; i < points.Count; i++)
		{
            Gizmos.DrawSphere(points[i].bp[0], 0.2f);
            Gizmos.DrawLine(points[i].wp.position, points[i].bp[0]);

            // The first and last points draw only the bp[0] handle; interior points draw both.
            if (i > 0 && i < points.Count - 1)
            {
                Gizmos.DrawSphere(points[i].bp[1], 0.2f);
                Gizmos.DrawLine(points[i].wp.position, points[i].bp[1]);
            }
        }

        Gizmos.color = color3;
        foreach (Vector3 waypoint in waypoints)
        {
            Gizmos.DrawSphere(waypoint, 0.08f);
        }
    }
    private void CalculatePath()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (i < points.Count - 1)
            {
                // The y of each cross product tells which side of the segment a waypoint's facing
                // direction lies on, and so which handle is used. Example: yaw 0 gives direction
                // (0,0,1); with segment (1,0,0) the cross is (0,1,0), y is 1 > 0, so the start
                // uses bp[1].
                float rightDir = Vector3.Cross(GetDirection(points[i + 1].wp), points[i + 1].wp.position - points[i].wp.position).y;
                float leftDir = Vector3.Cross(GetDirection(points[i].wp), points[i + 1].wp.position - points[i].wp.position).y;
                // Spacing below 0.5 is raised to 0.5, which bounds how many points a segment can
                // add.
                pointList.AddRange(GetWayPoints(points[i].wp.position, leftDir > 0 ? points[i].bp[1] : points[i].bp[0], rightDir > 0 ? points[i + 1].bp[0] : points[i + 1].bp[1], points[i + 1].wp.position, spacing >= 0.5f ? spacing : 0.5f));
            }
        }

        // With fewer than two points no segment is built, and waypoints becomes an empty array.
        if (points.Count >= 2)
        {
            // Only whole multiples of spacing are added, so the end waypoint is usually missed and
            // is appended here.
            if (pointList[pointList.Count - 1] != points[points.Count - 1].wp.position)
            {
                pointList.Add(points[points.Count - 1].wp.position);
            }

            if (interpolations > 0)
            {
                pointList = SmoothCurve(pointList, interpolations);
            }
        }

        waypoints = pointList.ToArray();
    }
    private List<Vector3> GetWayPoints(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float pointDistance)
    {
        float x0 = p0.x;
        float x1 = p1.x;
        float x2 = p2.x;
        float x3 = p3.x;

        float z0 = p0.z;
        float z1 = p1.z;
        float z2 = p2.z;
        float z3 = p3.z;


        float y0 = p0.y;
        float y1 = p1.y;
        float y2 = p2.y;
        float y3 = p3.y;

        List<Vector3> pointList = new List<Vector3>();
        // Reads the field this.pointList, not the local list, so spacing carries on from the
        // previous segment's last point.
        Vector3 currentPoint = this.pointList.Count == 0 ? p0 : this.pointList[this.pointList.Count - 1];

        if (this.pointList.Count == 0)
            pointList.Add(p0);
        // Each segment is sampled at 11 parameters, t = 0, 0.1 … 1.
        for (int i = 0; i <= 10; i++)
        {
            float t = i / 10f;
            float oneMinusT = 1f - t;

            // Cubic Bernstein form, p0(1−t)³ + 3p1·t(1−t)² + 3p2·t²(1−t) + p3·t³, applied per
            // axis.
            float x = x0 * (oneMinusT * oneMinusT * oneMinusT) + x1 * t * 3f * (oneMinusT * oneMinusT) + x2 * 3f * (t * t) * oneMinusT + x3 * (t * t * t);
            float z = z0 * (oneMinusT * oneMinusT * oneMinusT) + z1 * t * 3f * (oneMinusT * oneMinusT) + z2 * 3f * (t * t) * oneMinusT + z3 * (t * t * t);
            float y = y0 * (oneMinusT * oneMinusT * oneMinusT) + y1 * t * 3f * (oneMinusT * oneMinusT) + y2 * 3f * (t * t) * oneMinusT + y3 * (t * t * t);

            Vector3 printedPoint = new Vector3(x, y, z);
            float distance = Vector3.Distance(currentPoint, printedPoint);

            if (distance >= pointDistance)
            {
                Vector3 lastAdded = new Vector3(0, 0, 0);
                // Lays points along the straight chord toward the sample. Example: distance 2.3,
                // spacing 1 gives points at 1 and 2, and the leftover 0.3 carries into the next
                // sample.
                for (int k = 1; k <= Mathf.Floor(distance / pointDistance); k++)
                {
                    lastAdded = Vector3.MoveTowards(currentPoint, printedPoint, k * pointDistance);
                    pointList.Add(lastAdded);
                }

                if (lastAdded != Vector3.zero)
                    currentPoint = lastAdded;
            }
        }

        return pointList;
    }

    /// <summary>
    /// Converts yaw alone to a horizontal unit vector (sin, 0, cos); yaw 90 gives (1,0,0).
    /// </summary>
    public Vector3 GetDirection(Transform waypoint)
    {
        float x = Mathf.Cos(waypoint.rotation.eulerAngles.y * Mathf.Deg2Rad);
        float z = Mathf.Sin(waypoint.rotation.eulerAngles.y * Mathf.Deg2Rad);
        return new Vector3(z, 0, x);
    }

    /// <summary>
    /// Example: 10 waypoints and position 0.25 give 2.5, a lerp halfway between waypoints[2] and
    /// [3]; from 0.9 up it returns the last point.
    /// </summary>
    public Vector3 GetPositionOnPath(float position)
    {
        position = waypoints.Length * position;
        if (position + 1.0f >= waypoints.Length)
        {
            return waypoints[waypoints.Length - 1];
        }
        return Vector3.Lerp(waypoints[Mathf.FloorToInt(position)], waypoints[Mathf.FloorToInt(position) + 1], position - Mathf.FloorToInt(position));
    }

    /// <summary>
    /// Evaluates one Bezier curve that uses every path point as a control point, by repeated de
    /// Casteljau reduction, at Count * interpolations even parameters. Example: 3 points and 2
    /// interpolations give 6 samples at t = 0, 0.2 … 1.
    /// </summary>
    public List<Vector3> SmoothCurve(List<Vector3> pathToCurve, int interpolations)
    {
        List<Vector3> newPath,
        interpolated;
        int pathLength = 0;
        int interpolatedLength = 0;

        if (interpolations < 1)
        {
            interpolations = 1;
        }

        pathLength = pathToCurve.Count;
        interpolatedLength = pathLength * Mathf.RoundToInt(interpolations) - 1;
        interpolated = new List<Vector3>(interpolatedLength);

        float min = 0.0f;
        float interpolatedIndex = 0.0f;
        for(int index = 0 ; index < interpolatedLength + 1; index++)
        {
            interpolatedIndex = Mathf.InverseLerp(min, interpolatedLength, index);
            // A fresh copy per sample, because the reduction overwrites entries in place.
            newPath = new List<Vector3>(pathToCurve);

            for(int i = pathLength - 1; i > 0; i --)
            {
                for(int j = 0; j < i; j ++)
                {
                    newPath[j] = (1 - interpolatedIndex) * newPath[j] + interpolatedIndex * newPath[j + 1];
                }
            }
            interpolated.Add(newPath[0]);
        }

        return interpolated;
    }

    private void DrawCurved()
    {
        if (waypoints == null || waypoints.Length < 2)
        {
            return;
        }

        // The first and last waypoints are duplicated as padding, so the spline runs from the
        // first waypoint to the last.
        gizmoPoints = new Vector3[waypoints.Length + 2];
        for (int i = 0; i < waypoints.Length; i++)
        {
            gizmoPoints[i + 1] = waypoints[i];
        }

        gizmoPoints[0] = gizmoPoints[1];
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];

        Gizmos.color = color3;
        const int SMOOTHNESS = 10;

        Vector3[] drawn;
        Vector3 p;

        // (waypoints.Length + 2) * 10 line segments are drawn.
        int max = gizmoPoints.Length * SMOOTHNESS;
        drawn = new Vector3[max + 1];
        for (int i = 0; i <= max; i++)
        {
            float t = (float)i / max;
            p = GetPoint(t);
            drawn[i] = p;
        }

        Vector3 previousPoint = drawn[0];
        for (int i = 1; i < drawn.Length; i++) {
            p = drawn[i];
            Gizmos.DrawLine(p, previousPoint);
            previousPoint = p;
        }
    }

    private Vector3 GetPoint(float t)
    {
        // Splits t across gizmoPoints.Length − 3 spans and clamps the index to 0…max−1. Example: 4
        // waypoints give 3 spans; t = 0.5 gives i = 1 and relativeT = 0.5, and t = 1 ends on the
        // last waypoint.
        int max = gizmoPoints.Length - 3;
        int current = (int)Math.Floor(t * max);
        int i = max - 1;
        if (i > current) i = current;
        else if (i < 0) i = 0;
        float relativeT = t * max - i;
        Vector3 p0 = gizmoPoints[i];
        Vector3 p1 = gizmoPoints[i + 1];
        Vector3 p2 = gizmoPoints[i + 2];
        Vector3 p3 = gizmoPoints[i + 3];

        return 0.5f * (
                (-p0 + 3 * p1 - 3 * p2 + p3) * (relativeT * relativeT * relativeT) +
                (2 * p0 - 5 * p1 + 4 * p2 - p3) * (relativeT * relativeT) +
                (-p0 + p2) * relativeT +
                2 * p1);
    }
}
