/*
 * Shows one of several gacha information pages, with a row of page dots and left and right buttons
 * that wrap around. Init binds each gacha master to an information child, queues its featured
 * images and hides unused dots. ChangeGacha updates the dots, the visible page, the detail button
 * and the point-type switch, tells the character manager which gacha to show and notifies
 * onChangeInfomation. Update keeps the shown image in step with the character manager's current
 * character once loading is flagged complete.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Api;
using GachaType = ZenrilinCode.GachaType;

public class GachaInfoChangeController : MonoBehaviour
{
	// ガチャドット親
	[SerializeField]
	private UIGrid dotGrid;
	
	// 詳細情報親
	[SerializeField]
	private GameObject informations;
	
	// 切り替えボタン
	[SerializeField]
	private GameObject changeButtons;
	
	// 詳細ボタン親
	[SerializeField]
	private GameObject detailButton;

	[SerializeField]
	private SwitchObject switchObject;
	
	// ガチャポイント
	[SerializeField]
	private UILabel gachaPointLabel;
	
	// ガチャドット有スプライト
	[SerializeField]
	private string dotOnSpriteName = "dot_slider_on";
	
	// ガチャドット無スプライト
	[SerializeField]
	private string dotOffSpriteName = "dot_slider_off";
	
	private UISprite[] dotSprites;
	private SpecialGachaInformation[] specialGachasInfo;

    private GachaCharaManager _gacha_chara_manager;
    public GachaCharaManager gacha_chara_manager
    {
        get
        {
            return _gacha_chara_manager;
        }

        set
        {
            _gacha_chara_manager = value;
        }
    }
	
	public int dispIndex{get; private set;}
	private int dispMax;
	
	public delegate void OnChangeNotification( SpecialGachaInformation gachaInfo );
	public OnChangeNotification onChangeInfomation;

    List<GachaDownLoadImage[]> gacha_info_characters;

	struct GachaDownLoadImage{
		public int CharacterId;
		public int FeaturedType;
		public string ImageUrl;
		public int MotionType;
	}

	public void Init( GachaMasterViewModel[] gachaMasters, int dispIndex = 0 ) {
		this.dispIndex = dispIndex;
		// Cleared on each Init, so listeners must be attached after it.
		onChangeInfomation = null;

		// Sorting by object name fixes which dot stands for which gacha.
		dotSprites = dotGrid.GetComponentsInChildren<UISprite>(true).OrderBy( x => x.name ).ToArray();
		specialGachasInfo = informations.GetComponentsInChildren<SpecialGachaInformation>(true);

		// The page count comes from gachaMasters; the loop below fills one gacha per dot.
		dispMax = gachaMasters.Length;

        gacha_info_characters = new List<GachaDownLoadImage[]>();

		for( int i = 0; i < dotSprites.Length; i++ ){
			if( i < dispMax ){
				dotSprites[i].gameObject.SetActive(true);

				specialGachasInfo[i].Init(gachaMasters[i]);
                gacha_info_characters.Add(gachaMasters[i].GachaFeaturedMasters.Select(x => new GachaDownLoadImage() { CharacterId = x.CharacterId,
                                                                                                                     FeaturedType = x.FeaturedType,
                                                                                                                     ImageUrl = x.ImageUrl,
                                                                                                                     MotionType = x.MotionType }).ToArray());
                                                        
                for (int j = 0; j < gacha_info_characters[i].Length; j++)
				{

                    // Queues one image per featured character in featured order, which is the
                    // order ChangeImage indexes.
                    specialGachasInfo[i].SetInfoImage(gacha_info_characters[i][j].ImageUrl);
				}

				specialGachasInfo[i].ChangeImage(0);
			}else{
				dotSprites[i].gameObject.SetActive(false);
			}
		}

		gachaPointLabel.text = string.Format("所持P:{0}P", Singleton<SystemManager>.Instance.masterData.UserBase.GachaPoint);
		
		dotGrid.Reposition();
		// The switch buttons appear only when there is more than one gacha.
		changeButtons.gameObject.SetActive(dispMax > 1);
		
		UpdateView();
	}

	public void AutoRunInformation()
	{
		if(dispMax <= 0)
			return;
		
		ButtonLeft();
	}

	void Update()
	{
        // gacha_chara_manager must be assigned before the first frame, as it is read here without
        // a null check.
        if (gacha_chara_manager.loading_complete_flg)
        {
            gacha_chara_manager.UpdateChangeCheck();
            specialGachasInfo[dispIndex].ChangeImage(gacha_chara_manager.index);
        }
	}

	#region ボタン処理
	public void ButtonLeft()
	{
		// Wraps: with three gachas, left from 0 goes to 2, and right from 2 goes to 0.
		int index = (dispIndex<=0) ? (dispMax-1) : dispIndex-1;
		ChangeGacha(index);
	}
	
	public void ButtonRight()
	{
		int index = (dispIndex>=dispMax-1) ? 0 : dispIndex+1;
		ChangeGacha(index);
	}
	#endregion

    public void ChangeGacha(int index)
    {
        dispIndex = index;
        // Resets the character manager to the first character of the new gacha before the view is
        // refreshed.
        gacha_chara_manager.ChangeEvent(dispIndex);

        UpdateView();

        if (onChangeInfomation != null)
        {
            onChangeInfomation(GetGachaInformation());
        }
    }
	
	/// <summary>
	/// 表示を更新
	/// </summary>
	private void UpdateView()
	{
		for( int i = 0; i < dispMax; i++ ){
			if( i == dispIndex ){
				dotSprites[i].spriteName = dotOnSpriteName;
				specialGachasInfo[i].gameObject.SetActive(true);
			}else{
				dotSprites[i].spriteName = dotOffSpriteName;
				specialGachasInfo[i].gameObject.SetActive(false);
			}
		}

		// The detail button shows only for gachas linked to a news item, NewsId above 0.
		detailButton.SetActive((specialGachasInfo[dispIndex].gachaMaster.NewsId > 0));

		GachaMasterViewModel gachaMaster = GetGachaInformation().gachaMaster;

		switch( (GachaType)gachaMaster.GachaType ){
			case GachaType.イベントガチャ:
			case GachaType.プレミアムガチャ:
                // Event and premium gachas show the crystal display; normal and any other type
                // show the point display.
                switchObject.SetActive("Crystal");
				break;
            case GachaType.ノーマルガチャ:
			default:
                switchObject.SetActive("Normal");
				break;
		}
	}
	
	public SpecialGachaInformation GetGachaInformation()
	{
		return specialGachasInfo[dispIndex];
	}
}
