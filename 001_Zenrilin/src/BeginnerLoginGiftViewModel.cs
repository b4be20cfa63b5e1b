/// <summary>
/// 初心者ログインボーナスを提供するモデル
/// </summary>
public class BeginnerLoginGiftViewModel
{

	public BeginnerLoginGiftViewModel()
	{
	}

	public string LoginTitle {get;set;}

	public string LoginText {get;set;}

	public string ImagePath {get;set;}

	public string Advice {get;set;}

	/// <summary>
	/// Flag carried with the title, text, image path and advice strings; nothing in this class sets
	/// or reads it.
	/// </summary>
	public bool Available {get;set;}
}
