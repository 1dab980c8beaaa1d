using UnityEngine;

/// <summary>
/// Tuning of the fielding AI (reach, heights and times for catches, skids and jump catches) and the
/// field placings. The placings are for a right-handed striker, whose off side is towards -x;
/// they are mirrored for a left-hander.
/// </summary>
public class CFieldingSetting
{
	#region AI state
	/// <summary>Set when the fielding AI starts; read back as the time it took.</summary>
	public static float m_AICalculationTime = 0f;
	public static bool m_IsFieldingAiCalculationDone = false;
	#endregion

	#region Reach and times
	/// <summary>Time a fielder needs to react and pick up before he starts running, in seconds.</summary>
	public static float m_UniformPickAnimationTime = 0.35f;
	/// <summary>Ground a fielder covers within his pick-up animation, in metres.</summary>
	public static float m_AvgTransformInAnimation = 1.0f;
	/// <summary>Ground a fielder covers with a sliding stop, in metres.</summary>
	public static float m_MaxTransformInSkid = 2.5f;
	/// <summary>A slide is tried only once the ball has travelled this long, in seconds.</summary>
	public static float m_TimeBufferForSkid = 0.8f;
	#endregion

	#region Heights
	/// <summary>At or below this height a ball is low enough to be taken or fielded.</summary>
	public static float m_MaxHeightInCatch = 2.4f;
	/// <summary>Above this height a ball that has not bounced can be caught.</summary>
	public static float m_MinHeightInCatch = 0.2f;
	/// <summary>A bounced ball at or below this height can be fielded.</summary>
	public static float m_MaxHeightInBounceBall = 1.0f;
	/// <summary>At or below this height the ball counts as on the ground.</summary>
	public static float m_bounceCutOff = 0.1f;
	#endregion

	#region Jump catch
	public static float m_maxHeightInJumpCatch = 3.2f;
	/// <summary>A jump catch is tried only once the ball has travelled this long, in seconds.</summary>
	public static float m_TimeForJumpcatch = 0.4f;
	public static float m_JumpCatchDistanceFromRoot = 1.5f;
	/// <summary>The fielder must already face the ball within this angle, in degrees.</summary>
	public static float m_maxAngleToCompareInjumpCatch = 60f;
	#endregion

	#region Field placings
	/// <summary>Slip, point, cover, mid-off, mid-on, deep midwicket, deep square leg, long off, third man.</summary>
	public static readonly Vector3[] m_NormalFieldPositions =
	{
		new Vector3(-2.5f, 0f, 18.5f),
		new Vector3(-22f, 0f, 8f),
		new Vector3(-20f, 0f, -4f),
		new Vector3(-9f, 0f, -22f),
		new Vector3(9f, 0f, -22f),
		new Vector3(50f, 0f, -8f),
		new Vector3(55f, 0f, 15f),
		new Vector3(-25f, 0f, -58f),
		new Vector3(-30f, 0f, 55f)
	};

	/// <summary>In the power play only two fielders stay out on the boundary: fine leg and third man.</summary>
	public static readonly Vector3[] m_PowerPlayFieldPositions =
	{
		new Vector3(-2.5f, 0f, 18.5f),
		new Vector3(-22f, 0f, 8f),
		new Vector3(-20f, 0f, -4f),
		new Vector3(-9f, 0f, -22f),
		new Vector3(9f, 0f, -22f),
		new Vector3(20f, 0f, -2f),
		new Vector3(22f, 0f, 12f),
		new Vector3(20f, 0f, 58f),
		new Vector3(-30f, 0f, 55f)
	};
	#endregion
}
