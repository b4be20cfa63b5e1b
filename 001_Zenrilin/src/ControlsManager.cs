using UnityEngine;

public class ControlsManager : MonoBehaviour {
    public LayerMask maskTocheck;
    void OnTap(TapGesture gesture) {
        // Taps only count while the player waits for input or changes formation, and the game is
        // not paused, so taps made mid-combo are ignored here.
        if (Singleton<TurnManager>.Instance.GetTurnState() == TurnStates.PlayerTurn && (Singleton<PlayerTurnController>.Instance.GetState() == PlayerStates.Wait || Singleton<PlayerTurnController>.Instance.GetState() == PlayerStates.Formation) && !Singleton<GameplayController>.Instance.pauseState) {
            // A zero-length cast from the tap point hits only the collider under the finger on the
            // masked layers.
            RaycastHit2D ray = Physics2D.Raycast((Vector2)Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(gesture.StartPosition), new Vector2(0, 0), 100f, maskTocheck);
            if (ray.transform != null) {
                if (ray.transform.tag == "Player") {
                    DeckGroupManager.Instance.ChangeFormation(ray.transform.GetComponent<EntityBase>(), true);
                }
                else if (ray.transform.tag == "Enemies") {
                    EnemyEntity enemy = ray.transform.GetComponent<EnemyEntity>();
                    // A hit tagged "Enemies" that has no EnemyEntity is ignored.
                    if (enemy != null) {
                        DeckGroupManager.Instance.SetTarget(enemy);
                    }
                }
            }
        }
    }
}
