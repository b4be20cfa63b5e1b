/// <summary>
/// Scene tags, where None marks no tag and the others identify the game and shop scenes.
/// </summary>
public enum SceneTag
{
    None,
    GameTag,
    ShopTag,
}
