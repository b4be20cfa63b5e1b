/*
 * Enumerations for body rendering kind, facing direction, player state machine states and drop
 * item categories.
 */
using UnityEngine;

public enum BodyType
{
    puppetBody,
    spriteBody,
}

public enum DirectionBody
{
    right,
    left,
}


public enum PlayerStates
{
	Wait,
	PlayCombo,
    Skill,
    Fever,
    FeverStartAnim,
    Target,
    Formation,
    Transition,
}
	
public enum DropType
{
    Character,
    Milk,
    Heart,
}
