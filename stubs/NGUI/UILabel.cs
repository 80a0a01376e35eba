// Stand-in for NGUI's UILabel: a widget holding the text it shows.
public class UILabel : UIWidget
{
    public string text = "";
}
