using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class EvolutionMaterial {
	public UserEquipCharacterViewModel[] equipCharas;

	public EvolutionMaterialMasterViewModel master;

	/// <summary>
	/// Initializes a new instance of the <see cref="EvolutionMaterial"/> class.
	/// </summary>
	/// <param name="evolutionMaster">Evolution master.</param>
	/// <param name="candidateCharas">Candidate charas.</param>
	/// <param name="ignoreEquipId">Ignore equip identifier.</param>
	public EvolutionMaterial(EvolutionMaterialMasterViewModel evolutionMaster, UserEquipCharacterViewModel[] candidateCharas, long ignoreEquipId) {
		// Keeps only candidates of the material character, leaving out the base character itself
		// so it can't be used up as its own material.
		equipCharas = candidateCharas.Where(x => x.CharacterId == evolutionMaster.MaterialCharacterId && x.EquipId != ignoreEquipId).ToArray();
		master      = evolutionMaster;
	}

	/// <returns>The use equip chara identifier.</returns>
	public long[] GetUseEquipCharaId() {
		// Locked characters are skipped and at most MaterialNum ids are taken, in candidate order;
		// fewer come back if too few are unlocked.
		return equipCharas.Where(x => x.IsLocked == false).Take(master.MaterialNum).Select(y => y.EquipId).ToArray();
	}
}
