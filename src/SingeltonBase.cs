/// <summary>
/// One instance of T, made on first use.
/// </summary>
public class SingeltonBase<T> where T : new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}
