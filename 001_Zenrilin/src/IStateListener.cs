/// <summary>
/// Implementers receive the new SceneController and can switch their scene-change subscription on
/// or off.
/// </summary>
public interface IStateListener
{
	void OnSceneChange( SceneController newScene );

	void SubscribeToSceneChanges( bool enable );
}
