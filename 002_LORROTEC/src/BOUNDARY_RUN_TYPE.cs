/// <summary>
/// What a ball that reaches the boundary scores: a four when it bounced on the way, a six when it
/// cleared the rope on the full. NONE for a ball fielded inside the boundary.
/// </summary>
public enum BOUNDARY_RUN_TYPE
{
	NONE = 0,
	FOUR,
	SIX
}
