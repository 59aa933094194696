using UnityEngine;
/// <summary>
/// This class is the base class of all screens that wants to recieve events from Menumanger.
/// Any sreen which wants to recieve events from MenuManger should inherit from it
/// </summary>
abstract public class IMenuManager : MonoBehaviour 
{	
	/// <summary>
	/// This method is the callback of particular object
	/// </summary>
	/// <param name="btnName">Button Name.</param>
	/// <param name="btn">Button.</param>
	public abstract void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn);

	/// <summary>
	/// A dialog closes itself: its object goes and the state returns to the one under it.
	/// </summary>
	protected void close()
	{
		Destroy(gameObject);
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		gameManager.SetCurrentGameState(gameManager.GetPreviousGameState());
	}
}
