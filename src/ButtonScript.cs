using UnityEngine;

public class ButtonScript : MonoBehaviour {

	public int levelNumber;
	public Transform position;
	private Animation anim;
	public Transform numberSprites;
	public GameObject image;
	// Use this for initialization
	void Start () {
		// Needs an Animation on the same object, or Animate fails.
		anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void Animate(){
		anim.Play();
	}
	
	private void SpriteChange(){
	}
}
