/*
 * Party character entity whose constructor is empty and whose Init passes all four arguments
 * unchanged to the base initializer.
 */
using UnityEngine;

public class Party3DCharaEntity : PartyCharaEntityBase {

    public Party3DCharaEntity() 
    {
    }

    /// <summary>
    /// CharaEntityの初期化
    /// </summary>
    public override void Init(int layer, EntityData entityData, EntityType entityType, string layer_name)
    {
		base.Init(layer, entityData, entityType, layer_name);
    }

}
