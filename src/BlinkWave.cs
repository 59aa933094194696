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
	private Vector3[] scales;
	
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	void Awake()
	{
		scales = new Vector3[Layers.Length];
		for(int i = 0; i < Layers.Length; i++) scales[i] = Layers[i].transform.localScale;
	}//void Awake()
	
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
			// Each loop starts from the scale the layer had at Awake and grows by the offset, so
			// enabling the object again mid-loop does not enlarge the pulse.
			Layers[i].transform.localScale = scales[i];
			iTween.ScaleTo(Layers[i],iTween.Hash("x",scales[i].x + LayersOffest,"y"
			,scales[i].y + LayersOffest,"time",time,"delay",0.5f,"looptype",
							iTween.LoopType.loop,"islocal",true,"ignoretimescale",true));	
		}//for(int i = 0; i < Layers.Length; i++)
	}//scaleUp() 
	
}//public class BlinkWave : MonoBehaviour 
