/*
 * Writes the inspector-set Cash value to a label once at Start, so 500 shows as "500 Cash".
 */
using UnityEngine;

public class PriceController : MonoBehaviour 
{
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int Cash;
	/// <summary>
	/// Must carry a UILabel, because Start reads one from it without a null check.
	/// </summary>
	public GameObject CashLable;
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Start()
	{
		// Runs only once, so changing Cash later does not update the label.
		CashLable.GetComponent<UILabel>().text = Cash + " Cash";
	}//Start
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private void Update()
	{
		
	}//Update
	
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void setCashBox()
	{
			
	}//public void setCashBox()
	
}//public class PriceController : MonoBehaviour
