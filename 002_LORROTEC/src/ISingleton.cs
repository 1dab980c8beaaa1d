/// <summary>
/// A Singleton whose instance is told once it has been created and published.
/// </summary>
public interface ISingleton
{
	void OnInstanceCreated();
}
