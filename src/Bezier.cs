/*
 * Turns a list of waypoints into a dense, smooth list of points through all of them.
 * PathControlPointGenerator pads the waypoints into a control array. GetPathByPositions then
 * samples that array at evenly spaced parameters through Interp, which evaluates one Catmull-Rom
 * segment.
 */
using System;
using UnityEngine;

/// <summary>
/// 贝塞尔点工具类
/// </summary>
public class Bezier
{

	/// <summary>
	/// 输入路径和插值数量，自动生成贝塞尔点数组
	/// </summary>
	/// <param name="path">指定路径点数组</param>
	/// <param name="smooth">插值间隔</param>
	public static Vector3[] GetPathByPositions(Vector3[] path, int smooth = 20)
	{
		var pathlength = path.Length;
		// There is one slot per step plus the start point, so 3 waypoints with smooth 20 give 61
		// points.
		Vector3[] newvectors = new Vector3[smooth * pathlength + 1];

		Vector3[] cgpoint = PathControlPointGenerator(path);

		Vector3 prevpt = Interp(cgpoint, 0);

		int numSections = path.Length * smooth;
		// Each pass stores the point from the previous pass, so slots 0 to numSections hold t from
		// 0 to 1.
		for (int i = 1; i <= numSections + 1; i++)
		{
			float currPt = i / (float)numSections;
			Vector3 pt = Interp(cgpoint, currPt);
			newvectors[i - 1] = prevpt;
			prevpt = pt;
		}
		return newvectors;
	}

	static private Vector3[] PathControlPointGenerator(Vector3[] path)
	{
		Vector3[] copypath = path;
		Vector3[] vector3s;
		int offset = 2;
		vector3s = new Vector3[copypath.Length + offset];
		Array.Copy(copypath, 0, vector3s, 1, copypath.Length);
		// Each end gets a mirrored ghost point so the curve leaves and arrives along the first and
		// last legs. For example, waypoints at 0 and 2 put a ghost at -2. The input array is not
		// written.
		vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
		vector3s[vector3s.Length - 1] = vector3s[vector3s.Length - 2] + (vector3s[vector3s.Length - 2] - vector3s[vector3s.Length - 3]);

		// When the first and last waypoints match, each ghost becomes the neighbour across the
		// join, which keeps a closed path smooth there.
		if (vector3s[1] == vector3s[vector3s.Length - 2])
		{
			Vector3[] tmpLoopSpline = new Vector3[vector3s.Length];
			Array.Copy(vector3s, tmpLoopSpline, vector3s.Length);
			tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length - 3];
			tmpLoopSpline[tmpLoopSpline.Length - 1] = tmpLoopSpline[2];
			vector3s = new Vector3[tmpLoopSpline.Length];
			Array.Copy(tmpLoopSpline, vector3s, tmpLoopSpline.Length);
		}
		return (vector3s);
	}

	private static Vector3 Interp(Vector3[] pts, float t)
	{
		// The two padding points leave Length - 3 segments. With 3 waypoints there are 2 segments,
		// and t = 0.5 gives currPt 1 and u 0, returning pts[2], the middle waypoint.
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
		float u = t * (float)numSections - (float)currPt;

		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt + 1];
		Vector3 c = pts[currPt + 2];
		Vector3 d = pts[currPt + 3];

		return .5f * (
			(-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b
		);
	}

}
