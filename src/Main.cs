/// <summary>
/// Pause and game-over flags, read through the one shared component.
/// </summary>
public class Main : SingletonMono<Main>
{
	public bool isPause;
	public bool isGameOver;
}
