/*
 * Base party character that wraps a body prefab loaded by body type and forwards run, win, attack
 * and idle requests to the body's animation controller. Init stores the data, builds the body
 * through the overridable InitBody and then sets the sprite sorting layer. InitBody fills in the
 * body, animation and sprite components that the later calls depend on. Run, Win, Attack and
 * LayerChange act one frame later through coroutines, while Idle acts immediately and also moves
 * the state machine.
 */
using UnityEngine;
using System.Collections;

public class PartyCharaEntityBase: MonoBehaviour
{
    public enum EntityState
    {
        none,
        Attack,
        FinishBlowAttack,
        Idle,
        Damage,
        Dead,
    }
    
    protected int _myLayer;
    protected StateMachine<EntityState> _stateMachine;
    protected EntityAnimController _entityAnimController;
    Vector3 _startPosition;
    protected CharacterSpriteManager _character_sprite_manager;
    protected EntityType _entityType;
    protected EntityData _entityData;
    protected BodyController _bodyController;

    public EntityAnimController entityAnimController {
        get {
            return _entityAnimController;
        }
    }
    
    public EntityType entityType {
        get {
            return _entityType;
        }
    }

    public EntityData entityData {
        get {
            return _entityData;
        }
    }
    
    void Awake () 
    {
        // Only the five states below are registered; none is left out. ChangeState in Idle relies
        // on Idle being added here.
        _stateMachine = new StateMachine<EntityState>();
        
        // StateMachineにステートを追加する.
        _stateMachine.AddState(EntityState.Attack);
        _stateMachine.AddState(EntityState.FinishBlowAttack);
        _stateMachine.AddState(EntityState.Idle);
        _stateMachine.AddState(EntityState.Damage);
        _stateMachine.AddState(EntityState.Dead);
    }

    void Start(){
    }
    /// <summary>
    /// Destroys only the body instance, so a later Init can build a fresh one under this object.
    /// </summary>
    public virtual void Reset(){
        if (_bodyController != null) {
            Destroy(_bodyController.gameObject);
        }
       
    }
    public virtual void Init(int layer, EntityData entityData,EntityType entityType,string layer_name){
        _entityData = entityData;
        _entityType = entityType;
        _myLayer = layer;
        InitBody();
        // This comes after InitBody because LayerChangeSub uses _character_sprite_manager, which
        // InitBody assigns.
        LayerChange(layer_name);
    }
    
    public BodyController bodyController {
        get{
            return _bodyController;
        }
    }
    protected virtual void InitBody(){
        // The prefab path is "Body" followed by the body type, so body_type 3 loads "Body3".
        GameObject bodyPrefab = (GameObject)Instantiate(Resources.Load("Body"+_entityData.body_type),Vector3.zero,Quaternion.identity);
        bodyPrefab.transform.parent = this.transform;
        bodyPrefab.transform.localPosition = Vector3.zero;
        _bodyController = bodyPrefab.GetComponent<BodyController>();
        // The whole body hierarchy moves onto this entity's layer, not just the root object.
        LayerUtils.SetLayerOnAllRecursive(bodyPrefab,_myLayer);
        _entityAnimController = bodyPrefab.GetComponentInChildren<EntityAnimController>();
        
        // The body is flipped to face left before its controller is initialised with the entity
        // data.
        BodyFilp(DirectionBody.left);
        _bodyController.Init(_entityData);
        _character_sprite_manager = _bodyController.GetComponent<CharacterSpriteManager>();

    }
    
    public void Run(){
        StartCoroutine(RunSub());
    }

    public IEnumerator RunSub(){
        // Yielding an ordinary object makes Unity resume the coroutine on the next frame, so the
        // animation call is delayed by one frame. WinSub, AttackSub and LayerChangeSub use the
        // same pattern.
        yield return _entityAnimController;
        _entityAnimController.Run();
    }

    public void Win(){
        StartCoroutine(WinSub());
    }
    
    public IEnumerator WinSub(){
        yield return _entityAnimController;
        _entityAnimController.Win();
    }


    public void Attack(){
        StartCoroutine(AttackSub());
    }

    public IEnumerator AttackSub(){
        yield return _entityAnimController;
        _entityAnimController.Atk();
    }
    
    public void Idle(){
        _entityAnimController.Idle();
        _stateMachine.ChangeState(EntityState.Idle);
    }
    
    
    public void BodyFilp(DirectionBody type){
        _bodyController.BodyFlip(type);
    }

    public void LayerChange(string layer){
        StartCoroutine(LayerChangeSub(layer));
    }
    
    public IEnumerator LayerChangeSub(string layer){
        yield return _character_sprite_manager;
        _character_sprite_manager.ChangeSortinglayer(layer);
    }
    
}
