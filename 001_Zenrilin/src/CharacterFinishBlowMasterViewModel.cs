/// <summary>
/// Settable record for one finish-blow entry. It holds ids, a name and description, and integer
/// formula, animation, counter, element and skill-type fields. It also has two float fields, Value
/// and Match, and four numbered Eff/Se string pairs.
/// </summary>
public class CharacterFinishBlowMasterViewModel
{
	public CharacterFinishBlowMasterViewModel()
	{
	}

	public int FinishBlowId {get;set;}
    public int SkillType{get;set;}
	public string Name {get;set;}
	public string Desc {get;set;}
	public int FormulaId {get;set;}
	public int AnimId {get;set;}
	public int Counter {get;set;}
	public float Value {get;set;}
	public int Element {get;set;}
	public float Match {get;set;}
	public string Eff1 {get;set;}
	public string Eff2 {get;set;}
	public string Eff3 {get;set;}
	public string Se1 {get;set;}
	public string Se2 {get;set;}
	public string Se3 {get;set;}
    public string Eff4 { get; set; }
    public string Se4 { get; set; }
}
