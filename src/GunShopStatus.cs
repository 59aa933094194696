/*
 * Builds the gun shop list: for every weapon it instantiates a weaponStats prefab under Grid,
 * fills in sprite, name, price or "Use", and scales the range, power and fire-rate bars. The
 * current mission's recommended weapon is swapped into the second slot and marked, unless the
 * screen was reached from the buy-gun path. Each entry is named with its 1-based weapon number,
 * and its Use button is wired to GunShopMenuManager, which reads that name on click.
 * setBuyBtnStats later refreshes tagged buttons after unlocks.
 */
using UnityEngine;

public class GunShopStatus : MonoBehaviour {

	public GameObject Grid;
	private float rangeScale;
	private float fireRate;
	private float power;
	public UIPanel panel;
	// Use this for initialization
	void Start () {
		setStats();
		setPanelSeting();
	}
	private void setPanelSeting(){
		if (panel){
			float screenWidth = Screen.width;
			// Width less 5 percent: 1000 pixels gives a clip width of 950 centred at 475.
			screenWidth -= screenWidth*0.05f;
			float buyWindowleftValue = screenWidth/2;
			Debug.Log("Center = "+buyWindowleftValue+"Wi"+screenWidth);
			panel.clipRange = new Vector4(buyWindowleftValue, panel.clipRange.y, screenWidth, panel.clipRange.w);
		}
	}
	public void setStats(){
		// currentMissionNo is 1-based, and recommendedItems[0] is a 1-based weapon number.
		int recommendedWeaponIndexToHighlight = MissionManager.mission[UserPrefs.currentMissionNo-1].recommendedItems[0];
		for (int index=0; index<WeaponController.weaponsList.Length; index++) {
			GameObject statusView = (GameObject)Instantiate(Resources.Load("Menus_/weaponStats"));
			statusView.transform.parent = Grid.transform;
			statusView.transform.localScale = new Vector3(1,1,1);
			statusView.transform.position = new Vector3(statusView.transform.position.x,statusView.transform.position.y,0);
			statusView.transform.FindChild("status").GetComponent<UILabel>().enabled = false;
			// Slots 1 and recommended-1 swap contents: with weapon 4 recommended, slot 1 shows
			// weapon 4 named "4" and slot 3 shows weapon 2 named "2"; if weapon 2 is recommended,
			// only the first branch applies and nothing moves.
			if(index == 1 ){
				setWeapon(statusView,recommendedWeaponIndexToHighlight-1);
				statusView.transform.name = recommendedWeaponIndexToHighlight+string.Empty;
				if(!UserPrefs.transitionFromBuyGun){
					statusView.transform.FindChild("status").GetComponent<UILabel>().enabled = true;
					statusView.transform.FindChild("Recommended").GetComponent<UISprite>().enabled = true;
				}

			}else if(index == recommendedWeaponIndexToHighlight-1){
				setWeapon(statusView,1);
				statusView.transform.name = "2";
			}else{
					statusView.transform.name = (index+1)+string.Empty;
					setWeapon(statusView,index);
			}
			statusView.transform.FindChild("Use").GetComponent<BtnEventListener>().manager = gameObject.GetComponent<GunShopMenuManager>();

		}
	}
	private void setWeapon(GameObject weaponStat, int number){
		weaponStat.transform.FindChild("gun").GetComponent<UISprite>().spriteName = string.Empty+(number+1);
		weaponStat.transform.FindChild("gun").GetComponent<UISprite>().MakePixelPerfect();
		weaponStat.transform.FindChild("name").GetComponent<UILabel>().text = WeaponController.weaponsList [number].WeaponDescription;
		if(WeaponController.IsWeaponUnlocked(number+1)){
			weaponStat.transform.FindChild("Use").FindChild("use").GetComponent<UILabel>().text = "Use";
		}else{
			weaponStat.transform.FindChild("Use").FindChild("dollar").GetComponent<UISprite>().enabled = true;
			weaponStat.transform.FindChild("Use").FindChild("use").GetComponent<UILabel>().text = WeaponController.weaponsList [number].Price+string.Empty;
		}
		UISprite sprite = weaponStat.transform.FindChild("RangeFG").GetComponent<UISprite>();

		float actualScale = weaponStat.transform.FindChild("RangeFG").transform.localScale.x;
		setBarValue(sprite,WeaponController.weaponsList[number].FireRange ,actualScale,80);
		sprite = weaponStat.transform.FindChild("PowerFG").GetComponent<UISprite>();
		actualScale = weaponStat.transform.FindChild("PowerFG").transform.localScale.x;
		setBarValue(sprite,WeaponController.weaponsList[number].Damage,actualScale,150);

		sprite = weaponStat.transform.FindChild("FireRateFG").GetComponent<UISprite>();
		actualScale = weaponStat.transform.FindChild("FireRateFG").transform.localScale.x;

		// Fire rate is inverted so a smaller FireRate value gives a longer bar: 0.2 becomes 5,
		// half of the maximum 10.
		setBarValue(sprite,1/WeaponController.weaponsList[number].FireRate,actualScale,10);

	}
	private void setBarValue(UISprite sprite, float value,float actualScale, int maxValue){
		// The bar's scale is value over maximum times its prefab width, clamped below at 0 but not
		// above: range 40 of 80 with width 200 gives 100.
		float newScale = (value/maxValue)*actualScale;
		if(newScale<0){
			newScale = 0;
		}
		sprite.transform.localScale = new Vector3(newScale,sprite.transform.localScale.y,sprite.transform.localScale.z);


	}
	public void setBuyBtnStats(){
		GameObject[] useButtons = GameObject.FindGameObjectsWithTag("Weaponss");
		foreach (GameObject useButton in useButtons) {
			// The parent's whole name is parsed as the weapon number, matching the names set in
			// setStats.
			int weaponIndex = int.Parse(useButton.transform.parent.name); 
			if(WeaponController.IsWeaponUnlocked(weaponIndex)){
				useButton.transform.FindChild("dollar").GetComponent<UISprite>().enabled = false;
				useButton.transform.FindChild("use").GetComponent<UILabel>().text = "Use";
			}
		
		}
	}
}
