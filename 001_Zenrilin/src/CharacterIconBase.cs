/*
 * Shows a character's icon with its party badge, lock badge, attack-type sprite and one chosen
 * stat label. Init first runs the shared icon setup from CharacterIconTap and then fills in these
 * extras from the arguments and the master data. SetParam(Param) turns the chosen stat into text
 * and passes it to SetParam(string), which shows or hides paramLabel. SetStatus and SetLock change
 * the icon's look later, after Init, without running it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zenrilin.Core.ViewModel.User;

public class CharacterIconBase : CharacterIconTap {
    /// <summary>
    /// Picks which stat SetParam(Param) writes to paramLabel; None hides the label.
    /// </summary>
    public enum Param
    {
        None,
        Lv,
        Hp,
        Attack,
        Heal,
        Cost,
        Rarity,
    }

    public UISprite lockIcon;
	public UISprite inPartySprite;
    public UILabel lvLabel;
    public UILabel paramLabel;
    public UISprite attackIcon;

	/// <summary>
	/// The base Init runs first because it fills equipChara and charaMaster, which later calls
	/// need. lvLabel is always hidden here, so a level can only appear in paramLabel through
	/// SetParam(Param.Lv).
	/// </summary>
	public virtual void Init(UserEquipCharacterViewModel equipChara, bool isParty = false, bool autoCollider = true)
    {
        base.Init(equipChara);

		if (inPartySprite != null) {
			inPartySprite.gameObject.SetActive(isParty);
		}
        if (lockIcon != null)
        {
            lockIcon.gameObject.SetActive(equipChara.IsLocked);
        }
        if (lvLabel != null)
        {
			lvLabel.gameObject.SetActive(false);
        }

        // The collider is resized only when the icon has both a UIDragScrollView and a BoxCollider
        // and sits under a UIGrid; it then takes the size of one grid cell, so taps and drags land
        // anywhere in the cell.
        if (autoCollider)
        {
            UIDragScrollView dsv = gameObject.GetComponent<UIDragScrollView>();
            BoxCollider bc = gameObject.GetComponent<BoxCollider>();
            if (dsv != null && bc != null)
            {
                UIGrid parentGrid = gameObject.GetComponentInParent<UIGrid>();
                if (parentGrid != null)
                {
                    bc.size = new Vector3(parentGrid.cellWidth, parentGrid.cellHeight);
                }
            }
        }

        // The attack sprite and the fade list are only set when a UIAlphaChanger is present; it
        // then fades whichever of lvLabel, paramLabel and attackIcon are assigned.
        UIAlphaChanger alphaChanger = GetComponent<UIAlphaChanger>();
        if (alphaChanger != null)
        {
            List<UIWidget> lst = new List<UIWidget>();
            if (lvLabel != null)
            {
                lst.Add(lvLabel);
            }
            if (paramLabel != null)
            {
                lst.Add(paramLabel);
            }
            if (attackIcon != null)
            {
                lst.Add(attackIcon);
            }
            // AtkType 1 picks the short-range sprite, and every other value picks the long-range
            // one.
            int atk = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipChara.CharacterId).AtkType;
            if (attackIcon != null)
            {
                if (atk == 1)
                {
                    attackIcon.spriteName = "icon_atk_short";
                }
                else
                {
                    attackIcon.spriteName = "icon_atk_long";
                }
            }
            alphaChanger.widgets = lst.ToArray();
        }
    }

    public void SetParam(Param param)
    {
        // None is tested outside the else-if chain below; it hides the label and matches none of
        // the later branches.
        if (param == Param.None)
        {
            SetParam(null);
        }
        if (param == Param.Lv)
        {
            SetParam(GetLvLavel());
        }
        else if (param == Param.Hp)
        {
            SetParam(equipChara.Hp.ToString());
        }
        else if (param == Param.Attack)
        {
            SetParam(equipChara.Attack.ToString());
        }
        else if (param == Param.Heal)
        {
            SetParam(equipChara.Heal.ToString());
        }
        else if (param == Param.Cost)
        {
            // Cost and Rarity come from the master record, while Lv, Hp, Attack and Heal come from
            // the user's own character.
            SetParam(charaMaster.Cost.ToString());
        }
        else if (param == Param.Rarity)
        {
			SetParam("★"+charaMaster.Rarity);
        }
    }
    /// <summary>
    /// Returns "Lv.MAX" once the level reaches or passes MaxLevel, e.g. level 50 with MaxLevel 50;
    /// level 32 gives "Lv.32".
    /// </summary>
    string GetLvLavel()
    {
        if (equipChara.Level >= charaMaster.MaxLevel)
        {
            return "Lv.MAX";
        }
        return "Lv." + equipChara.Level;
    }

    /// <summary>
    /// A null value hides paramLabel, and any other string, even an empty one, shows the label with
    /// that text. Nothing happens when paramLabel is unassigned.
    /// </summary>
    public void SetParam(string val)
    {
        if (paramLabel != null)
        {
            if (val == null)
            {
                paramLabel.gameObject.SetActive(false);
            }
            else
            {
                paramLabel.gameObject.SetActive(true);
                paramLabel.text = val;
            }
        }
    }

    /// <summary>
    /// Sets the status.　セットしたキャラを操作不能な表示にする。なんとか灰色で見えないグレーの表示　既にパーティにいる、ロック中とか
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    /// <param name="isLocked">If set to <c>true</c> is locked.</param>
    public void SetStatus(bool isActive, bool isLocked = false)
    {
        // Only the active and unlocked case gives full white; the other three combinations all
        // tint the texture mid-grey.
        if ((isActive && isLocked) || (!isActive && isLocked) || (!isActive && !isLocked) ) {
            charaTexture.color = new Color(0.5f, 0.5f, 0.5f);
        } else if (isActive && !isLocked) {
            charaTexture.color = new Color(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Updates the lock badge from equipChara.IsLocked after it changes, without running Init
    /// again.
    /// </summary>
    public void SetLock()
    {
        if (lockIcon != null)
        {
            lockIcon.gameObject.SetActive(equipChara.IsLocked);
        }
    }
}
