/// <summary>
/// One entry of the more-games list: name, icon and link.
/// </summary>
public class ModelMoreGame
{
	public string name;
	public string icon;
	public string link;
}
