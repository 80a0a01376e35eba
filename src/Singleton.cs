/// <summary>
/// Lazily creates one shared T the first time Instance is read, using T's parameterless
/// constructor, and has no locking.
/// </summary>
public class Singleton<T> where T : new()
{
	protected Singleton() { }
	private static T instance;
	public static T Instance
	{
		get
		{
			if (null == instance)
			{
				instance = new T();
			}
			return instance;
		}
	}
}
