/*
 * Builds the scrolling list of crystal offers. Init returns all pooled rows to the pool, then
 * spawns one CrystalType row per PurchaseCristalMaster entry. Each row gets its count, price,
 * bonus and index. The grid and scroll view are then laid out again.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class CrystalsListSale : ExtendedMonoBehaviour {

	[SerializeField]
	protected UIScrollView ScrollView;

	[SerializeField]
	protected UIGrid Grid;

	[SerializeField]
	protected SpawnPool Pool;


	[SerializeField]
	protected CrystalType crystalType;

	/// <summary>
	/// Rows of the current build; cleared on each Init.
	/// </summary>
	protected List<CrystalType> crystalTypes { get; private set; } // アイテム管理用

	protected void Awake()
	{
		crystalTypes = new List<CrystalType>();
		parentSceneUI = gameObject.GetComponentInParent<UIManager>();
	}

	private UIManager parentSceneUI;

	public int shopTypeNum = 10;

	public void Init(){

		// Despawning and clearing first keeps a repeated Init from adding a second set of rows.
		PoolManager.Pools[Pool.poolName].DespawnAll();
		crystalTypes.Clear();

		for (int i = 0; i < Singleton <SystemManager>.Instance.masterData.PurchaseCristalMaster.Length; i++) {
			// Rows are spawned by the name of the crystalType prefab reference, from the pool
			// named by Pool.
			Transform _type_tr = PoolManager.Pools[Pool.poolName].Spawn( crystalType.name );
			// Index 7, for example, gives "CrystalType0007".
			_type_tr.name = "CrystalType" + string.Format( "{0:0000}", i );
			_type_tr.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            CrystalType _type = _type_tr.GetComponent<CrystalType>();
            _type.Init(Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster[i].CristalCount,
                        Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster[i].Price,
                        Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster[i].BonusCount,
                        i);
            crystalTypes.Add(_type);
        }

		// Reposition runs after all rows exist; ResetPosition returns the scroll view to its
		// start.
		Grid.Reposition();
		ScrollView.ResetPosition();
	}

    public void ButtonBuy()
    {
    }
	
	/// <summary>
	/// Returns a fixed comma-separated string for 1 to 7 and an empty string for any other value.
	/// </summary>
	private string GetPrice( int num ){
		string price = string.Empty;
		if (num == 1) {
			price = "1,100,0";
		}else if( num == 2){
			price = "6,500,1";
		}else if( num == 3){
			price = "13,1000,3";
		}else if( num == 4){
			price = "21,1500,6";
		}else if( num == 5){
			price = "46,3000,16";
		}else if( num == 6){
			price = "82,5000,32";
		}else if( num == 7){
			price = "168,9800,70";
		}
		return price;
	}

}
