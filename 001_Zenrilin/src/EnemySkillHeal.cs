/*
 * Enemy heal skill that keeps SkillBase.Action, so its Action only shakes the background.
 */
using UnityEngine;

public class EnemySkillHeal : SkillBase
{
    void Start()
    {

    }

    void Update()
    {

    }
}
