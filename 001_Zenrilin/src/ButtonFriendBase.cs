/*
 * Base friend row: Init stores the friend, fills rank, name and character icon, and pulses the
 * icon's parameter label if it exists.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public abstract class ButtonFriendBase : MonoBehaviour
{
	[SerializeField]
	private UILabel rankLabel;
	[SerializeField]
	private UILabel nameLabel;
	public CharacterIconBase characterIcon;

	public UserFriendViewModel friend {get;private set;}
	public virtual void Init(UserFriendViewModel friend)
	{
		this.friend = friend;
		// Pads to three digits: rank 7 shows 007.
		rankLabel.text = string.Format("{0:000}" , friend.UserRank);
		nameLabel.text = friend.NickName;
		characterIcon.Init(friend.UserEquipCharacter , false , true);
		if(characterIcon.paramLabel != null){
			// Ping-pongs 0 to 1 over one second; ValueChange is called by name, so renaming it
			// stops the fade.
			iTween.ValueTo(gameObject , iTween.Hash(
				"from" , 0 ,
				"to" , 1 ,
				"time" , 1f ,
				"looptype" , "pingpong" , 
				"onupdate" , "ValueChange"
			));
		}
	}

	private void ValueChange(float value)
	{
		characterIcon.paramLabel.alpha = value;
	}
}
