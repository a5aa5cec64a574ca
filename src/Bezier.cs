using UnityEngine;

/// <summary>
/// Cubic Bezier curve through four points: at p0 for t 0 and at p3 for t 1.
/// </summary>
public class Bezier
{
	Vector3 p0, p1, p2, p3;

	public Bezier(Vector3 _p0, Vector3 _p1, Vector3 _p2, Vector3 _p3)
	{
		p0 = _p0;
		p1 = _p1;
		p2 = _p2;
		p3 = _p3;
	}

	public Vector3 GetPointAtTime(float t)
	{
		float u = 1 - t;
		return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
	}
}
