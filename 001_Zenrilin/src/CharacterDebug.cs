/*
 * Builds a player entity on the "Deck" layer from the first entry of the battle manager's entity
 * data. It loads a body prefab chosen by body type under this object, then applies the animation
 * set matching the data's animset id.
 */
using UnityEngine;

public class CharacterDebug :EntityBase{
	// Use this for initialization
	void Start () {
		Invoke("lateInit",1.0f);
		// FetchData runs first so that entityDatas holds an entry at index 0 before it is logged
		// and passed to Init.
		Singleton<BattleSystemManager>.Instance.FetchData();
		Debug.Log(Singleton<BattleSystemManager>.Instance.entityDatas[0]);
		Init(LayerMask.NameToLayer("Deck"),null,Singleton<BattleSystemManager>.Instance.entityDatas[0],EntityType.PLAYER);

	}
	void lateInit(){

	}
	public override void Init(int layer,GroupController groupController, EntityData entityData,EntityType entityType){
		_entityData = entityData;
		_entityType = entityType;
		_myLayer = layer;
		_myGroupController = groupController;
		InitBody();
		// This must follow InitBody, which is what assigns _bodyController.
		_bodyController.OverrideMotion(Singleton<BattleSystemManager>.Instance.GetAnimSetDataById(entityData.animset_id));
	}
	
	protected override void InitBody(){
		GameObject bodyPrefab = (GameObject)Instantiate(Resources.Load("Body"+_entityData.body_type),Vector3.zero,Quaternion.identity);
		bodyPrefab.transform.parent = this.transform;
		bodyPrefab.transform.localPosition = Vector3.zero;
		_bodyController = bodyPrefab.GetComponent<BodyController>();
		_entityAnimController = bodyPrefab.GetComponentInChildren<EntityAnimController>();
		_bodyController.Init(_entityData);
		

	}
}
