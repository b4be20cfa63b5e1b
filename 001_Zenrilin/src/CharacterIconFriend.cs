/*
 * Friend icon type that adds nothing to CharacterIconBase.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class CharacterIconFriend : CharacterIconBase
{
}
