/// <summary>
/// Holds the rarity of one character drop collected during a battle.
/// </summary>
public class CharacterDrop {
	public int rarity;

	public CharacterDrop(int _rarity) {
		rarity = _rarity;
	}
}
