/// <summary>
/// ログインボーナスを提供するモデル
/// </summary>
public class LoginGiftViewModel
{

	public LoginGiftViewModel()
	{
	}

    /// <summary>
    /// 優先度
    /// </summary>
    public int Priority { get; set; }
    /// <summary>
    /// アニメーションID
    /// </summary>
    public int AnimationId { get; set; }
    /// <summary>
    /// ログインボーナスタイトル
    /// </summary>
	public string LoginTitle { get; set; }

    /// <summary>
    /// ログインボーナステキスト
    /// </summary>
	public string LoginText { get; set; }

    /// <summary>
    /// ログインボーナスアイテムモデル配列
    /// </summary>
    public LoginItemViewModel[] ItemViewModels { get; set; }
}
