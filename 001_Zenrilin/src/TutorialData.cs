/// <summary>
/// Declares a class with no members; it holds no data.
/// </summary>
public class TutorialData
{
}
