/// <summary>
/// A named watch holding a string, which GetValue returns as is, as used for the formatted memory
/// readings.
/// </summary>
public class WatchString:WatchVar {
	private string _value;
	public WatchString(string name) : base(name) {}
	public string Value {
		get { return _value;}
		set { _value= value; }
	}
	public override object GetValue () {
		return _value;
	}
}
