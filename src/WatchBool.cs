/// <summary>
/// A named watch holding a bool, which GetValue returns boxed so it can be shown alongside other
/// watch types.
/// </summary>
public class WatchBool:WatchVar {
	private bool _value;
	public WatchBool(string name) : base(name) {}
	public bool Value {
		get { return _value;}
		set { _value= value; }
	}
	public override object GetValue () {
		return _value;
	}
}
