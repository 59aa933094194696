/// <summary>
/// A gun the player can buy and equip, with the stats the gun and the shop screens read.
/// </summary>
public class Weapon : Item
{
	int price;
	string name;
	string spriteName;
	public bool Active;
	public string WeaponDescription;
	public float Damage;
	public float FireRange;
	public float FireRate;
	public float ReloadSpeed;
	public int AmmoCapacity;

	public Weapon(string name_, int price_, string spriteName_, float damage, float fireRange, float fireRate, float reloadSpeed, int ammoCapacity)
	{
		name = name_;
		WeaponDescription = name_;
		price = price_;
		spriteName = spriteName_;
		Damage = damage;
		FireRange = fireRange;
		FireRate = fireRate;
		ReloadSpeed = reloadSpeed;
		AmmoCapacity = ammoCapacity;
	}

	public override int Price { get { return price; } set { price = value; } }
	public override string Name { get { return name; } set { name = value; } }
	public override string SpriteName { get { return spriteName; } set { spriteName = value; } }
}
