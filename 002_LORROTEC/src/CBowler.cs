using UnityEngine;

/// <summary>
/// The fielder who bowls the over. Besides fielding he has his spot at the bowling end, which the
/// game moves him to and away from (beside the umpire) between deliveries.
/// </summary>
public class CBowler : CFielder
{
	public Vector3 BowlerPosition
	{
		get { return transform.position; }
		set { transform.position = value; }
	}
}
