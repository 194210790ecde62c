using UnityEngine;

/// <summary>
/// An end of an Edge.
/// </summary>
public class Point {
	public Vector3 position;
}

/// <summary>
/// Edge from point0 to point1; line is that offset, fixed at construction.
/// </summary>
public class Edge {
	public int index;
	public Point point0;
	public Point point1;
	public Vector3 line;

	public Edge(Point point0, Point point1)
	{
		this.point0 = point0;
		this.point1 = point1;
		line = point1.position - point0.position;
	}

}
