/// <summary>
/// Base for named watch values: each subclass stores one typed value and returns it as object from
/// GetValue, so a table can hold mixed watches.
/// </summary>
public abstract class WatchVar
{
	 private string _name = "Default WatchVar";
	 public WatchVar(string name)
	{
		_name = name;
	}

	public string Name { get { return _name; } set { _name = value; } }

	//子类实现这个
	public abstract object GetValue();
}
