using UnityEngine;

public class NGMath
{
	/// <summary>
	/// The signed turn about the y axis, in degrees from -180 to 180, that brings from's heading onto
	/// to's on the ground plane; (0,0,1) to (1,0,0) is +90.
	/// </summary>
	public static float ContAngle180(Vector3 from, Vector3 to)
	{
		float angle = (float)(System.Math.Atan2(to.x, to.z) - System.Math.Atan2(from.x, from.z)) * Mathf.Rad2Deg;
		if (angle > 180)
		{
			angle -= 360;
		}
		else if (angle < -180)
		{
			angle += 360;
		}
		return angle;
	}
}
