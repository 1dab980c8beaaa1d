namespace LORROTEC
{
	/// <summary>
	/// A pair of values. CGameFSM.ShowObjectives passes a list of (bool, CObjectiveNode) pairs on to
	/// the objective popup page.
	/// </summary>
	public class Tuple<T1, T2>
	{
		#region Properties
		public T1 First { get; private set; }
		public T2 Second { get; private set; }
		#endregion

		public Tuple(T1 a_First, T2 a_Second)
		{
			First = a_First;
			Second = a_Second;
		}
	}
}
