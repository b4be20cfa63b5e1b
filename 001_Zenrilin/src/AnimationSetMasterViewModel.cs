/// <summary>
/// Settable record with one integer Id and twelve string properties, one per named animation slot,
/// from Idle and Run through Combo1 to Combo4, Fin and Skill, with no logic of its own.
/// </summary>
public class AnimationSetMasterViewModel
{
	public AnimationSetMasterViewModel()
	{
	}

	public int Id {get;set;}

	public string Idle {get;set;}

	public string Run {get;set;}

	public string Atk {get;set;}

	public string Dmg {get;set;}

	public string Win {get;set;}

	public string Lose {get;set;}

	public string Combo1 {get;set;}

	public string Combo2 {get;set;}

	public string Combo3 {get;set;}

	public string Combo4 {get;set;}

	public string Fin {get;set;}

    /// <summary>
    /// スキル再生用モーション
    /// </summary>
	public string Skill {get; set; }
}
