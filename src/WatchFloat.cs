/// <summary>
/// A named watch holding a float, which GetValue returns boxed so callers can read it without
/// knowing its type.
/// </summary>
public class WatchFloat:WatchVar {
	private float _value;
	public WatchFloat(string name) : base(name) {}
	public float Value {
		get { return _value;}
		set { _value= value; }
	}
	public override object GetValue () {
		return _value;
	}
}
