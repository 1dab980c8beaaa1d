/// <summary>
/// A match length offered on the team selection page: the overs of an innings and how many of them
/// are power play overs.
/// </summary>
[System.Serializable]
public class COvers
{
	public int m_NumberOfOver;
	public int m_PowerPlayOver;
}
