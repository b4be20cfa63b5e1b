/*
 * Shows a fusion material slot as an empty add sprite or as a character texture, and records in
 * isSet whether a character fills the slot.
 */
using UnityEngine;

public class CharacterIconSelectFusionMaterial : CharacterIconTap {


    public UISprite addSprite;
    [HideInInspector]
    public bool isSet = false;
    
    public void Init(CharacterIconSelect seletIcon) {
        if (seletIcon == null) {
            charaTexture.gameObject.SetActive(false);
            addSprite.gameObject.SetActive(true);
            isSet = false;
        } else {
            charaTexture.gameObject.SetActive(true);
            addSprite.gameObject.SetActive(false);
            base.Init(seletIcon.equipChara);
            isSet = true;
        }
    }
}
