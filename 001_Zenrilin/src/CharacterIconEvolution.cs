/*
 * Shows one owned character as a candidate base for evolution, together with one evolution recipe
 * and the owned characters that could serve as its materials. Awake creates the material list, and
 * Init clears it, so Awake must have run before Init. Init runs the base icon setup, then builds
 * one EvolutionMaterial per material entry in the recipe, leaving the base character out of every
 * candidate list. It then passes the readiness result to SetStatus. The confirmation panel later
 * reads readiness and the chosen equip ids from this same state.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CharacterIconEvolution : CharacterIconBase {
	/// <summary>
	/// evolutionで選択された素材キャラ達
	/// </summary>
	[HideInInspector]
	public List<EvolutionMaterial> evolutionMaterials;

	/// <summary>
	/// The recipe this icon was built for; it is set in Init and read by GetUseCharacterIds and the
	/// confirmation panel.
	/// </summary>
	[HideInInspector]
	public EvolutionMasterViewModel evolutionMaster;

	#region 初期化
	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake () {
		evolutionMaterials = new List<EvolutionMaterial>();
	}
	#endregion

	public void Init(UserEquipCharacterViewModel equipChara, bool isParty, EvolutionMasterViewModel evolutionMaster, UserEquipCharacterViewModel[] candidateCharas) {
		// Clearing first keeps a reused icon from mixing in materials from an earlier recipe.
		evolutionMaterials.Clear();
		base.Init(equipChara, isParty, true);
		this.evolutionMaster = evolutionMaster;

		foreach(EvolutionMaterialMasterViewModel master in evolutionMaster.Materials) {
			evolutionMaterials.Add (new EvolutionMaterial(master, candidateCharas, equipChara.EquipId));
		}
		SetStatus(IsReadyEvolution());
	}

	/// <summary>
	/// Determines whether this instance is ready evolution.
	/// </summary>
	/// <returns><c>true</c> if this instance is ready evolution; otherwise, <c>false</c>.</returns>
	public bool IsReadyEvolution(bool isIgnoreLocked = false) {
		// With isIgnoreLocked true, only unlocked candidates count. Example: MaterialNum 2 and
		// three candidates with two of them locked gives 1 unlocked, so the result is false; the
		// default call counts 3 and returns true.
		if(isIgnoreLocked) {
			foreach(EvolutionMaterial m in evolutionMaterials) {
				if(m.equipCharas.Where(x => x.IsLocked == false).Count() < m.master.MaterialNum) {
					return false;
				}
			}
		} else {
			foreach(EvolutionMaterial m in evolutionMaterials) {
				if(m.equipCharas.Length < m.master.MaterialNum) {
					return false;
				}
			}
		}
		// A recipe with no material entries is always ready.
		return true;
	}

	/// <summary>
	/// 進化に使用する素材キャラのEquipIdを取得する
	/// </summary>
	/// <returns>The use equip chara identifiers.</returns>
	public long[] GetUseEquipCharaIds() {
		List<long> equipCharaIds = new List<long>();

		foreach(EvolutionMaterial material in evolutionMaterials) {
			// Each material adds at most MaterialNum unlocked equip ids, so fewer come back when
			// locked candidates fill the count.
			equipCharaIds.AddRange(material.GetUseEquipCharaId());
		}

		return equipCharaIds.ToArray();
	}

	/// <summary>
	/// 素材キャラのCharacterIdを取得する
	/// </summary>
	/// <returns>The use characer identifier.</returns>
	public int[] GetUseCharacterIds() {
		// Gives one character id per material entry in the recipe, whatever MaterialNum is or how
		// many candidates are owned.
		return evolutionMaster.Materials.Select(x => x.MaterialCharacterId).ToArray();
	}
}
