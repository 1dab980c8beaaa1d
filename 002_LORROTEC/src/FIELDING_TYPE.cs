/// <summary>
/// How the fielding AI expects the chosen fielder to take the ball.
/// </summary>
public enum FIELDING_TYPE
{
	NONE = 0,
	NORMA_FIELDING,
	SKID,
	STRAIGHT_CATCH,
	JUMP_CATCH
}
