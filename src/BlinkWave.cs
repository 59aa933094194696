using UnityEngine;

/// <summary>
/// Makes the layer objects pulse by looping a scale-up each time the object is enabled.
/// </summary>
public class BlinkWave : MonoBehaviour 
{
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public GameObject[] Layers;
	public GameObject Container;
	public int LayersOffest = 50;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public float time = 1.0f;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	void Start() 
	{
		if(Container)
		{
			// The container starts hidden. Start runs after the first OnEnable, so that OnEnable's
			// tweens are already queued.
			Container.SetActive(false);
		}//if(Container)
	}//void Start()
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	void OnEnable()
	{
		scaleUp();
	}//void OnEnable() 

	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public void scaleUp()
	{
		for(int i = 0; i < Layers.Length; i++)
		{
			// The target is the current scale plus the offset. If the object is enabled again
			// while a loop has changed the scale, each new tween starts from that changed scale.
			iTween.ScaleTo(Layers[i],iTween.Hash("x",Layers[i].transform.localScale.x + LayersOffest,"y"
			,Layers[i].transform.localScale.y + LayersOffest,"time",time,"delay",0.5f,"looptype",
							iTween.LoopType.loop,"islocal",true,"ignoretimescale",true));	
		}//for(int i = 0; i < Layers.Length; i++)
	}//scaleUp() 
	
}//public class BlinkWave : MonoBehaviour 
