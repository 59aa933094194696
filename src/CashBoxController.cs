using UnityEngine;

public class CashBoxController : MonoBehaviour {

	public GameObject[] CashPanels;
	// Use this for initialization
	void Start () {
		getCashBox();
	}
	
		
	/// <summary>
	/// Returns the index of the smallest value, not the value; ties keep the first index, and an
	/// empty array throws.
	/// </summary>
	private int Min(int[] numbers){
		int min = numbers[0];
		int pos = 0;
		for(int i=0;i<numbers.Length;i++){
			if(min > numbers[i]) {
				pos = i;
				min = numbers[i];
			}
		}
		
		return pos;
		
	}
	
	//set Cash Box,
	public void setCashBox(int index){
		CashPanels[index].SetActive(true);
	}
	
	/// <summary>
	/// Shows the panel whose Cash is closest above the package price, or, when none covers it, the
	/// one closest below; with cash 500 and 1000 and price 800, the second (200 over) wins.
	/// </summary>
	public void getCashBox(){
		int[] cashAbovePrice = new int[CashPanels.Length];
		
		for(int i=0;i<CashPanels.Length;i++){
			cashAbovePrice[i] = CashPanels[i].GetComponent<PriceController>().Cash - GameManager.Instance.currentPackage.price;
			if(cashAbovePrice[i] < 0) cashAbovePrice[i] = int.MaxValue / 2 - cashAbovePrice[i];
		}
		
		int chosenPanel = Min(cashAbovePrice);
		setCashBox(chosenPanel);
		

	}
}
