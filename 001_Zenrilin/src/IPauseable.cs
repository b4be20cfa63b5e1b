/// <summary>
/// Implementers receive a flag whenever the game's pause state is set.
/// </summary>
public interface IPauseable
{
	void OnGameIsPaused( bool isPaused );
}
