/// <summary>
/// A named watch holding an int, which GetValue returns boxed, as WatchVarsMgr does for FPS.
/// </summary>
public class WatchInt:WatchVar {
	private int _value;
	public WatchInt(string name) : base(name) {}
	public int Value {
		get { return _value;}
		set { _value= value; }
	}
	public override object GetValue () {
		return _value;
	}
}
