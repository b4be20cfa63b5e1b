/*
 * Fills one song-list row from a user passive skill. It looks up the passive skill master row by
 * id, then the song master row by that skill's SongId, and stores both in the public properties.
 * It then starts an async icon load and sets the labels, the category frame sprite and the element
 * icons. ScrollViewSongList's sort comparer reads these two properties, so Init must run on a row
 * before the list is sorted.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;


public class ButtonSongList : MonoBehaviour 
{
	public const string IMAGE_PATH = "Textures/Music/";
	private const string CATEGORY_SPRITE_FRAME_NAME_UP 			= "party_line_music_bottom_m";
	private const string CATEGORY_SPRITE_FRAME_NAME_RECOVERY	= "party_line_music_bottom_y";
	private const string CATEGORY_SPRITE_FRAME_NAME_DOWN	    = "party_line_music_bottom_c";
	private const int SONG_NAME_DIVIDE = 16;
	private enum BookType
	{
	    None = 0,
		Up = 1,
		Recovery = 2,
		Down = 3,
	}

		#region SerializeFild

	public UITexture iconTexture;
	[SerializeField] UILabel passiveskillNameLabel;
	[SerializeField] UILabel descLabel;
	[SerializeField] UILabel songNameLabel;
	[SerializeField] UISprite categorySprite;
	[SerializeField] GameObject[] element_icon;

	#endregion

	#region Property
	public PassiveSkillMasterViewModel passiveSkillMaster {get; private set;}
	public Zenrilin.Core.ViewModel.Master.SongMasterViewModel songMaster {get; private set;}

		#endregion

	#region Public Function

	public void Init(UserPassiveSkillViewModel userPassiveSkill)
	{
	    // First throws InvalidOperationException when no master row matches, so each owned skill
	    // id, and its song id, must exist in master data.
	    passiveSkillMaster = Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.First(x=> x.PassiveSkillId == userPassiveSkill.PassiveSkillId);
	    songMaster = Singleton<SystemManager>.Instance.masterData.SongMaster.First(x=> x.SongId == passiveSkillMaster.SongId); 
		
		// Cleared so the row shows no texture until the load callback assigns the loaded one.
		iconTexture.mainTexture = null;
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Item_Music_" + passiveSkillMaster.IconId, 
            (succeeded, tex) =>
            {
                iconTexture.mainTexture = tex;
            },
            (failed, reason) =>
            {
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Music " + passiveSkillMaster.IconId);
            },
            false
        ));
		
		passiveskillNameLabel.text = passiveSkillMaster.Name;
		descLabel.text = passiveSkillMaster.Desc;
		// Names of 16 or more characters keep their first 15 and get an ellipsis: a 20-character
		// name shows 15 characters plus "…", while a 15-character name is shown unchanged.
		songNameLabel.text = songMaster.Name.Length>=SONG_NAME_DIVIDE?songMaster.Name.Substring(0,15)+"…":songMaster.Name;

		// A Category outside 1–3, including None, leaves the sprite as it already was.
		switch((BookType)passiveSkillMaster.Category)
		{
		    case BookType.Up:
				categorySprite.spriteName = CATEGORY_SPRITE_FRAME_NAME_UP;
				break;
		    case BookType.Recovery:
				categorySprite.spriteName = CATEGORY_SPRITE_FRAME_NAME_RECOVERY;
				break;
		    case BookType.Down:
				categorySprite.spriteName = CATEGORY_SPRITE_FRAME_NAME_DOWN;
				break;
		}

		string elementValue = passiveSkillMaster.SongElement;
		foreach(GameObject iconObj in element_icon){
			iconObj.SetActive(false);
		}
		if(elementValue != null && elementValue != ""){
			string[] elementNumlist = elementValue.Split(',');
			foreach(string elementNum in elementNumlist){
				// SongElement is a comma-separated list of 1-based icon numbers: "1,3" shows
				// element_icon[0] and [2]. Numbers of zero or less clamp to index 0, and text that
				// is not an integer makes int.Parse throw.
				element_icon[(int.Parse(elementNum)-1)>=0?(int.Parse(elementNum)-1):0].SetActive(true);
			}
		}
	}

	#endregion
}
