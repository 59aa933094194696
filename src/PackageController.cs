/*
 * On Start, picks the GameManager package for the current mission number and stores it as
 * currentPackage, then shows that package's health kit, gun and shield sprites with its price and
 * discount labels.
 */
using UnityEngine;

public class PackageController : MonoBehaviour 
{
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public GameObject Gun;
	public GameObject Shield;
	public GameObject MedicalKit;
	
	public GameObject Price;
	public GameObject percentOFF;
	
	int MissionNo;
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Start()
	{ 
		MissionNo= UserPrefs.currentMissionNo;
		setPackage();
	}//void Start()
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Update()
	{
		
	}//void Update()
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void setPackage()
	{
		 // Missions 1 to 5 use Packages[0] and missions 6 to 10 use Packages[1]. Above 10,
		 // whatever currentPackage already holds is shown.
		 if(UserPrefs.currentMissionNo <= 5)
		{
			SingeltonBase<GameManager>.Instance.currentPackage = SingeltonBase<GameManager>.Instance.Packages[0];
		}
		else if(UserPrefs.currentMissionNo >= 6 && UserPrefs.currentMissionNo <= 10)
		{
			SingeltonBase<GameManager>.Instance.currentPackage = SingeltonBase<GameManager>.Instance.Packages[1];
		}
		
		//gunmedicalkit
		MedicalKit.GetComponent<UISprite>().spriteName = SingeltonBase<GameManager>.Instance.currentPackage.medicalKit.SpriteName;
		MedicalKit.GetComponent<UISprite>().MakePixelPerfect();
		
		// Only the MP5 moves the gun sprite to a fixed local x/y, keeping z. Any other gun keeps
		// its current position.
		if(SingeltonBase<GameManager>.Instance.currentPackage.gun.Name == "MP5") 
		{
			Gun.transform.localPosition = new Vector3(144.4f,-5.8f,Gun.transform.localPosition.z);
		}
		Gun.GetComponent<UISprite>().spriteName = SingeltonBase<GameManager>.Instance.currentPackage.gun.SpriteName;
		// MakePixelPerfect runs after the sprite name is set, so the size matches the new sprite.
		Gun.GetComponent<UISprite>().MakePixelPerfect();
		
		//shieldsheet
		Shield.GetComponent<UISprite>().spriteName = SingeltonBase<GameManager>.Instance.currentPackage.shield.SpriteName;
		Shield.GetComponent<UISprite>().MakePixelPerfect();
		
		// Concatenating with "" turns the int price into label text.
		Price.GetComponent<UILabel>().text = "" + SingeltonBase<GameManager>.Instance.currentPackage.price;
		// A percentOff of 15 shows as "15% OFF".
		percentOFF.GetComponent<UILabel>().text = SingeltonBase<GameManager>.Instance.currentPackage.percentOff + "% OFF";
	}
}
