/*
 * Lets a character icon be selected or deselected inside a parent CharacterListSelect, showing a
 * mark and an order number when selected. Init greys out characters that are in the party or
 * locked. Clicks on those only play a refusal sound, and other clicks ask the list to add or
 * remove this icon.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class CharacterIconSelect : CharacterIconBase {
		
	[SerializeField]
	private UISprite selectSprite;
	[SerializeField]
	private UILabel numLabel;	
	
	private CharacterListSelect listSelect;
	
	/// <summary>
	/// The autoCollider argument is ignored, and the collider fit always runs. The parent lookup
	/// comes last, so the icon must already sit under its CharacterListSelect when Init is called.
	/// </summary>
	public override void Init(UserEquipCharacterViewModel equipChara, bool isParty, bool autoCollider=true){
		base.Init(equipChara, isParty, true);
		SetStatus(!isParty, equipChara.IsLocked);
		SetSelect(false);
		
		listSelect = this.GetComponentInParent<CharacterListSelect>();
	}
	
	/// <summary>
	/// Whether the select mark is showing is the selection state. A number above 0 from AddSelect
	/// is shown as the order, and 0 or less leaves the icon unselected. The mark is hidden only
	/// when RemoveSelect returns above 0.
	/// </summary>
	private void ChangeSelect(){
		if(!selectSprite.gameObject.activeSelf){
			int num = listSelect.AddSelect(this);
			if(num > 0){
				SetSelect(true, num);
			}
		}else{
			int num = listSelect.RemoveSelect(this);
			if(num>0){
				SetSelect(false);
			}
		}
	}
	
	public void SetSelect(bool saleFlag, int num = -1){
		selectSprite.gameObject.SetActive(saleFlag);
		numLabel.gameObject.SetActive(saleFlag);
		if(saleFlag){
			numLabel.text = num.ToString();
		}
	}
	//点かれたら選択処理切り替え
	
	void OnClick(){
		Debug.Log ("OnClick");
		// Party and lock state are read from the badges that Init shows, so both badge fields must
		// be assigned.
		if(!inPartySprite.gameObject.activeSelf && !lockIcon.gameObject.activeSelf){
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ChangeSelect();
		}else{
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonCanNowPuth);
		}
	}
}
