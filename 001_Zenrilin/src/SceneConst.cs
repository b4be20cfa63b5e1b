/// <summary>
/// シーン名。The same strings as SceneName.
/// </summary>
public class SceneConst
{
    public const string SCENE_STORY = "StoryScene";
    public const string SCENE_GLOBAL_MENU = "GlobalMenuScene";
}
