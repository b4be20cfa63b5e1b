/*
 * Unity component holding the ordered slot transforms that PartyDeckManager indexes to place party
 * characters.
 */
using UnityEngine;

public class Party3DFormation : MonoBehaviour
{
	public Transform[] _formation_list;
	
    public void SetPosition(Party3DCharaEntity[] chara_list)
    {

    }
}
