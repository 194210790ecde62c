/*
 * Tests whether a point lies within a triangle's edges as seen along its normal, so a point off
 * the plane passes if its projection falls inside.
 */
using UnityEngine;

public static class Tools  {

	

	//柱面空间判定点和三角综合
	public static bool IsPointInsideTriangle(ref Vector3 point, ref Vector3 triangle0, ref Vector3 triangle1, ref Vector3 triangle2)
	{
		Vector3 triangleNormal = Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0);
		return IsPointInsideTriangle(ref point, ref triangle0, ref triangle1, ref triangle2, ref triangleNormal);
	}

	public static bool IsPointInsideTriangle(ref Vector3 point, ref Vector3 triangle0, ref Vector3 triangle1, ref Vector3 triangle2, ref Vector3 triangleNormal)
	{
		// Degenerate triangles, with collinear or repeated corners, are always rejected.
		if (Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0) == Vector3.zero)
			return false;
		Vector3 temp1 = triangle0 - point;
		Vector3 temp2 = triangle1 - point;
		Vector3 temp3 = triangle2 - point;
		// Each cross product faces along the normal only when the point is on the inner side of
		// that edge. A point exactly on an edge gives zero and counts as inside. A caller's normal
		// facing against Cross(t1 - t0, t2 - t0) rejects inside points.
		if (Vector3.Dot(Vector3.Cross(temp1, temp2), triangleNormal) < 0f || Vector3.Dot(Vector3.Cross(temp2, temp3), triangleNormal) < 0f ||   Vector3.Dot(Vector3.Cross(temp3, temp1), triangleNormal) < 0f)
			return false;
		return true;
	}

}
