/*
 * A guest row in the helper list. Init fills the rank, name and point labels, shows the friend
 * marker, sets up the character icon and picks the short- or long-range attack sprite, then calls
 * FadeInit. Each frame, Update fades the icon's parameter label, or the attack sprite, in and out
 * over a cycle of three stages: level text, then the stat that matches the sort type, then the
 * attack sprite. Update does nothing until FadeInit has set fade_start, so Init must run first.
 */
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class ButtonGuest : MonoBehaviour
{
	/// <summary>
	/// Seconds for one fade in or out; alpha is timer/FADE_TIME, so 1 second in gives 0.5.
	/// </summary>
	const float FADE_TIME	= 2f;
	const float ALPHA_MAX	= 1f;

	[SerializeField]
	UILabel rankLabel;

	[SerializeField]
	UILabel nameLabel;

	[SerializeField]
	UILabel pointLabel;

	[SerializeField]
	GameObject statusFriend;

	public CharacterIconBase characterIcon;

	[SerializeField]
	UISprite perspectiveIcon;

	public QuestGuestUserViewModel guest { get; private set; }

	/// <summary>
	/// Stages of the fade cycle, stored as an int in dispType, advancing Default → DispLable →
	/// DispAtkType → Default.
	/// </summary>
	enum DispType
	{
		Default,
		DispLable,
		DispAtkType
	}

	int dispType = 0;

	/// <summary>
	/// Sort type given to Init; it decides which stat the DispLable stage shows.
	/// </summary>
	SortWindow.SortType status_type ;

	bool disp_change_flag;
	bool fade_start = false;
	/// <summary>
	/// 0 while fading in, 1 while fading out.
	/// </summary>
	int fade_type;
	float timer;

	public void Init(QuestGuestUserViewModel guest, SortWindow.SortType type, QuestStageMasterViewModel stageMasger)
	{
		this.guest = guest;

		this.rankLabel.text = string.Format("{0}", guest.UserRank );
		this.nameLabel.text = guest.NickName;
		// A stage with zero or negative stamina shows a fixed message instead of the point count.
		if (stageMasger.Stamina <= 0)
		{
			this.pointLabel.text = "獲得できません";
		}
		else
		{
			this.pointLabel.text = "獲得P:" + guest.GachaPoint + "P";
		}

		// The friend marker is shown only when the friend list exists and holds an entry with this
		// guest's GameId.
		if (Singleton<SystemManager>.Instance.masterData.UserFriends != null && Singleton<SystemManager>.Instance.masterData.UserFriends.Any(x => x.GameId == guest.GameId))
		{
			statusFriend.SetActive(true);
		}
		else
		{
			statusFriend.SetActive(false);
		}

		characterIcon.Init(guest.UserEquipCharacter, false, true);

		status_type = type;

		dispType = 0;

		// First throws if no character master entry matches; AtkType 1 picks the short sprite and
		// any other value picks the long one.
		var raceType = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == guest.UserEquipCharacter.CharacterId).AtkType;
		if( raceType == 1)
		{
			perspectiveIcon.spriteName = "icon_atk_short";
		}
		else
		{
			perspectiveIcon.spriteName = "icon_atk_long";
		}
		FadeInit();		
	}

	/// <summary>
	/// フェードアウト初期化
	/// </summary>
	private void FadeInit()
	{
		disp_change_flag = false;
		fade_start = true;
		timer = 0;

		// Alpha 0 with fade_type 0 makes the first Update frame take the text-switch branch.
		characterIcon.paramLabel.alpha = 0;
		fade_type = 0;

		DispStatus(SortWindow.SortType.None);
		perspectiveIcon.alpha = 0;

	}

	/// <summary>
	/// パラメータの表示切り替え
	/// </summary>
	private void DispStatus(SortWindow.SortType type)
	{
		// HP and Attack show their numbers, Defence shows the Heal value, Type shows the job text,
		// and any other type, None included, shows "Lv " plus the level.
		switch(type)
		{
		case SortWindow.SortType.HP:
			characterIcon.SetParam(guest.UserEquipCharacter.Hp.ToString());	
			break;
		case SortWindow.SortType.Attack:
			characterIcon.SetParam(guest.UserEquipCharacter.Attack.ToString());	
			break;
		case SortWindow.SortType.Defence:
			characterIcon.SetParam(guest.UserEquipCharacter.Heal.ToString());	
			break;
		case SortWindow.SortType.Type:
			characterIcon.SetParam(GetJobTypeString(characterIcon.charaMaster));
			break;
		default:
			characterIcon.SetParam("Lv "+guest.UserEquipCharacter.Level.ToString());	
			break;
		}
	}

	/// <summary>
	///　パラメータ表示判定: 表示する = true
	/// </summary>
	private bool CheckDispStatus(SortWindow.SortType type)
	{
		// Element and every unlisted type return false, which makes Update skip the stat stage.
		switch(type)
		{
		case SortWindow.SortType.HP:
		case SortWindow.SortType.Attack:
		case SortWindow.SortType.Defence:
		case SortWindow.SortType.Type:
			return true;
		case SortWindow.SortType.Element:
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// With a second job type above 0 this returns both enum names joined by "/", otherwise only
	/// the first.
	/// </summary>
	public string GetJobTypeString(CharacterMasterViewModel charaMaster)
	{
		if (charaMaster.JobType2 > 0)
		{
			return ((ZenrilinCode.JobType)charaMaster.JobType1).ToString() + "/" + ((ZenrilinCode.JobType)charaMaster.JobType2).ToString() ;
		}
		else
		{
			return ((ZenrilinCode.JobType)charaMaster.JobType1).ToString();
		}
	}
	/// <summary>
	/// フェードアニメーション
	/// </summary>
	private void Update()
	{
		if(fade_start)
		{
			// Time since the current fade started; it is reset at each switch between fading in
			// and fading out.
			timer += Time.deltaTime;
			
			if(fade_type == 0)
			{
				
				//　フェードイン
				if(characterIcon.paramLabel.alpha <= 0)	// テキスト切り替えタイミング
				{
					if( dispType == (int)DispType.Default)
					{
						DispStatus(SortWindow.SortType.None);
					}
					else if(dispType == (int)DispType.DispLable)
					{
						if( CheckDispStatus(status_type))
						{
							DispStatus(status_type);
						}
						else
						{
							// With no stat to show, the stage jumps straight to the attack sprite,
							// and the check below fades that sprite in during this same frame.
							dispType = (int)DispType.DispAtkType;
						}
					}
				}

				if(dispType != (int)DispType.DispAtkType)
				{
					if(characterIcon.paramLabel.alpha < ALPHA_MAX)
					{	// フェードイン開始
						// At timer 1 the alpha is 0.5; once it reaches 1, the next frame pins it
						// to 1 and starts the fade out.
						characterIcon.paramLabel.alpha = timer/FADE_TIME;
					}
					else
					{	// フェードアウト登録
						timer = 0;
						fade_type = 1;
						characterIcon.paramLabel.alpha = ALPHA_MAX;
					}
				}
				else
				{
					if(perspectiveIcon.alpha < ALPHA_MAX)
					{	// フェードイン開始
						perspectiveIcon.alpha = timer/FADE_TIME;
					}
					else
					{	// フェードアウト登録
						timer = 0;
						fade_type = 1;
						perspectiveIcon.alpha = ALPHA_MAX;
					}
				}
			}
			else if(fade_type == 1)
			{
				//　フェードアウト
				if(dispType != (int)DispType.DispAtkType)
				{
					if(characterIcon.paramLabel.alpha > 0)
					{	// フェードアウト開始
						// At timer 0.5 the alpha falls to 0.75; when it reaches 0 or below, the
						// next frame switches back.
						characterIcon.paramLabel.alpha = ALPHA_MAX-timer/FADE_TIME;
					}
					else
					{	// フェードイン登録
						timer = 0;
						fade_type = 0;
						characterIcon.paramLabel.alpha = 0;
						// After a label fade-out, the stage moves on from Default to DispLable or
						// from DispLable to DispAtkType.
						dispType++;
						if(dispType > (int)DispType.DispAtkType) dispType = (int)DispType.Default;
					}

				}
				else
				{
					if(perspectiveIcon.alpha > 0)
					{	// フェードアウト開始
						perspectiveIcon.alpha = ALPHA_MAX-timer/FADE_TIME;
					}
					else
					{	// フェードイン登録
						timer = 0;
						fade_type = 0;
						perspectiveIcon.alpha = 0;
						// After the sprite fades out, the cycle starts again at the level text.
						dispType = (int)DispType.Default;
					}
				}
			}

		}
	}
}
