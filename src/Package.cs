/*
 * Holds a bundle of a weapon, a health kit and a shield with a percentage discount, plus the
 * resulting price. The full constructor computes the price at once. The parameterless one leaves
 * every reference null, so gun, medicalKit and shield must be set before calculatePackagePrice is
 * called. The properties pass values straight through.
 */
using UnityEngine;

//------------------------------------------------------------------------
//------------------------------------------------------------------------
public class Package 
{
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private Weapon Gun;
	private HealthKit MedicalKit;
	private Shield Shield;
	/// <summary>
	/// Holds the discounted total once it is calculated. A value set through price is overwritten
	/// by the next calculatePackagePrice.
	/// </summary>
	private int Price;
	private PackageNames.package Name;
	private int PercentOFF;
	
	public Package(Weapon gun_,HealthKit medKit,Shield shield_, int percentOff_,PackageNames.package packName)
	{
		Gun = gun_;
		MedicalKit = medKit;
		Shield = shield_;
		PercentOFF = percentOff_;
		Name = packName;
		// Runs last because it reads the item prices and PercentOFF assigned above.
		calculatePackagePrice();
	}
	
	/// <summary>
	/// Calling calculatePackagePrice on an object built here throws until all three items are set.
	/// </summary>
	public Package()
	{
		
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public Weapon gun
	{
		get
		{
			return Gun;
		}
		set
		{
			Gun = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public HealthKit medicalKit
	{
		get
		{
			return MedicalKit;
		}
		set
		{
			MedicalKit = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public Shield shield
	{
		get
		{
			return Shield;
		}
		set
		{
			Shield = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int price
	{
		get
		{
			return Price;
		}
		// Changing the items or percentOff afterwards does not update Price until
		// calculatePackagePrice is called again.
		set
		{
			Price = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public PackageNames.package name
	{
		get
		{
			return Name;
		}
		set
		{
			Name = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int percentOff
	{
		get
		{
			return PercentOFF;
		}
		set
		{
			PercentOFF = value;
		}
	}
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void calculatePackagePrice()
	{
		// Worked example: items costing 100 + 200 + 300 give 600. With PercentOFF 15, the discount
		// is 9000 / 100 = 90, so the price becomes 510.
		Price = MedicalKit.Price + Shield.Price + Gun.Price;
		// Integer division truncates the discount: 25% of 99 gives 2475 / 100 = 24, leaving a
		// price of 75.
		int off = (Price * PercentOFF) / 100;
		Price = Price  - off;
	}
	
}//public class Package
