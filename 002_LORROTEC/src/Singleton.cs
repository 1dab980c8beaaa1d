/// <summary>
/// A plain class of which the game holds one, created on first use through its (private) parameterless
/// constructor. Instance is published before OnInstanceCreated runs, so the hook may use it.
/// </summary>
public class Singleton<T> where T : class
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = (T)System.Activator.CreateInstance(typeof(T), true);
				ISingleton created = s_Instance as ISingleton;
				if (created != null)
				{
					created.OnInstanceCreated();
				}
			}
			return s_Instance;
		}
	}
}
