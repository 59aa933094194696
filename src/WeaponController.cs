using UnityEngine;

/// <summary>
/// The purchasable items, numbered from 1: the six weapons, then the medical-kit packs, then the
/// shields. In a mission level it also gives the muzzle point and the shot sound of the gun in use.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public static WeaponController Instance;
	public GameObject objectDeployPoint;
	public Transform pivotPoint;
	public AudioClip[] shotSounds;

	public static Weapon[] weaponsList =
	{
		new Weapon("Pistol", 0, "05", 30f, 25f, 0.8f, 1.5f, 8),
		new Weapon("Defender", 1500, "06", 45f, 30f, 0.6f, 1.8f, 10),
		new Weapon("MP5", 2500, "04", 60f, 35f, 0.3f, 2f, 30),
		new Weapon("UMP", 3500, "01", 75f, 40f, 0.25f, 2f, 30),
		new Weapon("Ak-74", 5000, "03", 95f, 45f, 0.2f, 2.2f, 30),
		new Weapon("ACWR", 7000, "02", 120f, 50f, 0.15f, 2.5f, 40)
	};
	public static Item[] itemsList =
	{
		weaponsList[0], weaponsList[1], weaponsList[2], weaponsList[3], weaponsList[4], weaponsList[5],
		new HealthKit(1, Constants.medicalKitSinglePrice, "Med-Kit", 1, "medical-kit-pack1"),
		new HealthKit(3, 400, "Med-Kit Pack", 3, "medical-kit-pack2"),
		new HealthKit(5, 600, "Med-Kit Box", 5, "medical-kit-pack3"),
		new Shield("Light Armour", 500, "armor1", 5),
		new Shield("Combat Armour", 900, "armor2", 10),
		new Shield("Heavy Armour", 1600, "armor3", 20),
		new Shield("Dino Armour", 3000, "armor4", 40)
	};
	public static int weaponsCount = 6;
	public static int healthKitCount = 3;
	public static int currentWeaponId;
	public static AudioClip selectedShotSound;
	static Transform pivot;

	public static Weapon currentWeapon
	{
		get { return weaponsList[Mathf.Clamp(currentWeaponId, 0, weaponsCount - 1)]; }
	}

	/// <summary>
	/// The muzzle point set by the level, or else the gun's own transform.
	/// </summary>
	public static Transform mainPivotPoint
	{
		get
		{
			if (pivot == null)
			{
				GunCS gun = FindObjectOfType(typeof(GunCS)) as GunCS;
				if (gun) pivot = gun.transform;
			}
			return pivot;
		}
		set { pivot = value; }
	}

	void Awake()
	{
		Instance = this;
		if (pivotPoint) mainPivotPoint = pivotPoint;
		if (shotSounds != null && currentWeaponId < shotSounds.Length) selectedShotSound = shotSounds[currentWeaponId];
	}

	public static bool IsWeaponUnlocked(int weaponId)
	{
		for (int i = 0; i < UserPrefs.unlockedWeaponsCount; i++)
		{
			if (UserPrefs.unlockedWeapons[i] == weaponId) return true;
		}
		return false;
	}

	public static void UnlockWeapon(int weaponId)
	{
		if (weaponId >= 1 && weaponId <= weaponsCount && !IsWeaponUnlocked(weaponId))
		{
			UserPrefs.unlockedWeapons[UserPrefs.unlockedWeaponsCount++] = weaponId;
		}
	}
}
