/*
 * Drives BezierPathManager through the gizmo messages a host sends, then checks the waypoints it
 * lays along its bezier points and the position it reports along them. Each test starts from
 * TestScene.Reset and builds its path under a GameObject made with the manager component.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BezierPathTests
{
	/// <summary>
	/// Makes a child waypoint under path at x on the x axis and pairs it with its two handles,
	/// bp[0] and bp[1].
	/// </summary>
	private static BezierPoint Point(Transform path, string name, float x, Vector3 bp0, Vector3 bp1)
	{
		var wp = TestScene.Make(name, path).transform;
		wp.position = new Vector3(x, 0f, 0f);
		return new BezierPoint { wp = wp, bp = new[] { bp0, bp1 } };
	}

	[Fact]
	public void SelectedGizmosLayWaypointsAlongTheCurvesThenSmooth()
	{
		TestScene.Reset();
		var obj = TestScene.Make("Path", null, typeof(BezierPathManager));
		var path = obj.GetComponent<BezierPathManager>();
		// On a line along x; the handles the path must not use lie off it.
		var off = new Vector3(0f, 0f, 5f);
		path.points = new List<BezierPoint> {
			Point(obj.transform, "WaypointStart", 0f, off, new Vector3(1.5f, 0f, 0f)),
			Point(obj.transform, "Waypoint1", 5.2f, new Vector3(4f, 0f, 0f), new Vector3(6.5f, 0f, 0f)),
			Point(obj.transform, "WaypointEnd", 10.2f, new Vector3(9f, 0f, 0f), off),
		};
		path.spacing = 0.2f;
		path.color3 = Color.red;

		// Until showGizmos is set, the selected message lays no waypoints and the plain one leaves
		// Gizmos.color at color1.
		obj.SendMessage("OnDrawGizmosSelected");
		Assert.Null(path.waypoints);
		obj.SendMessage("OnDrawGizmos");
		Assert.Equal(path.color1, Gizmos.color);

		path.showGizmos = true;
		obj.SendMessage("OnDrawGizmosSelected");
		// Every 0.5 (spacing carried over the join at 5.2), then the last point itself.
		Assert.Equal(22, path.waypoints.Length);
		for (int i = 0; i < 21; i++)
		{
			Assert.Equal(i * 0.5f, path.waypoints[i].x, 3);
			Assert.Equal(0f, path.waypoints[i].z, 3);
		}
		Assert.Equal(new Vector3(10.2f, 0f, 0f), path.waypoints[21]);
		// Once waypoints exist, the plain message leaves Gizmos.color at color3.
		obj.SendMessage("OnDrawGizmos");
		Assert.Equal(Color.red, Gizmos.color);

		// Two interpolations double the count to 44, with the first and last points still at 0 and
		// 10.2.
		path.interpolations = 2;
		obj.SendMessage("OnDrawGizmosSelected");
		Assert.Equal(44, path.waypoints.Length);
		Assert.Equal(Vector3.zero, path.waypoints[0]);
		Assert.Equal(new Vector3(10.2f, 0f, 0f), path.waypoints[43]);
	}

	[Fact]
	public void PositionOnPathInterpolatesBetweenWaypointsAndEndsOnTheLast()
	{
		TestScene.Reset();
		var path = TestScene.Make("Path", null, typeof(BezierPathManager)).GetComponent<BezierPathManager>();
		path.waypoints = new[] { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(4f, 0f, 0f) };
		// Progress is scaled by the 4 waypoints, not the 3 segments: 0.625 × 4 = 2.5, halfway from
		// index 2 (x 2) to index 3 (x 4), so x 3; 0.75 × 4 = 3 lands on the last, and 1 stays
		// there.
		Assert.Equal(new Vector3(3f, 0f, 0f), path.GetPositionOnPath(0.625f));
		Assert.Equal(new Vector3(4f, 0f, 0f), path.GetPositionOnPath(0.75f));
		Assert.Equal(new Vector3(4f, 0f, 0f), path.GetPositionOnPath(1f));
	}
}
