/// <summary>
/// Armour: absorbs Damage hits while it is the equipped shield (UserPrefs.currentShieldType).
/// </summary>
public class Shield : Item
{
	public enum SHIELD_LEVEL { NONE = 0, ARMOR1, ARMOR2, ARMOR3, ARMOR4 }

	int price;
	string name;
	string spriteName;
	public int Damage;

	public Shield(string name_, int price_, string spriteName_, int damage)
	{
		name = name_;
		price = price_;
		spriteName = spriteName_;
		Damage = damage;
	}

	public override int Price { get { return price; } set { price = value; } }
	public override string Name { get { return name; } set { name = value; } }
	public override string SpriteName { get { return spriteName; } set { spriteName = value; } }
}
