/*
 * Slides four menu sprites along fixed bounds: top and bottom move horizontally in opposite
 * directions, left and right vertically. When a sprite passes its far bound it is hidden and a
 * coroutine shows it again after a delay. The top sprite's reset coordinate also gates when the
 * side sprites restart and when all four fade animations start.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	//left and right sprite game object
	public GameObject leftSprite;
	public GameObject rightSprite;

	//top and bottom sprite game object
	public GameObject topSprite;
	public GameObject bottomSprite;

	//respective time
	private float time;
	//The scale that each object move
	public float startTopX = -144;
	public float startBottomX = 139;
	public float startRightY = 47;
	public float startLeftY = -32;

	private float topX;
	private float bottomX;
	private float rightY;
	private float leftY;
	//check if game loading 
	private bool start = true;

	public GameObject bullet;
	public UISprite buttonSprite;
	
	void Start () {

		// Starting 0.03s ahead makes the first difference negative, so the first frame passes the
		// one-second check.
		time = Time.time + 0.03f;
		topX = this.startTopX;
		bottomX = this.startBottomX;
		rightY = this.startRightY;
		leftY = this.startLeftY;

	}
	void Update () {
		Movement();
	}

	IEnumerator BulletShootEffect()
	{
		yield return new WaitForSeconds(2f);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SNIPERFIRESOUND);
		bullet.SetActive(true);

	}
	void MissionButtonAnimation()
	{
		topSprite.GetComponent<FadeInFadeOut>().Activate(1f,0.032f);
		rightSprite.GetComponent<FadeInFadeOut>().Activate(1f,0.1f);
		leftSprite.GetComponent<FadeInFadeOut>().Activate(1f,0.1f);
		bottomSprite.GetComponent<FadeInFadeOut>().Activate(1f,0.032f);
		
	}
	IEnumerator WaitForTop()
	{

		yield return new WaitForSeconds(5f);
		topSprite.SetActive(true);
	}
	IEnumerator WaitForBottom()
	{
		yield return new WaitForSeconds(5f);
		bottomSprite.SetActive(true);
	}
	IEnumerator WaitForRight()
	{
		yield return new WaitForSeconds(2f);
		rightSprite.SetActive(true);
		// Until this reset runs, Movement keeps lowering rightY.
		rightY = startRightY;
		
	}
	IEnumerator WaitForLeft()
	{
		yield return new WaitForSeconds(2f);
		leftSprite.SetActive(true);
		leftY = startLeftY;

	}
	void Movement()
	{
		// Fires on the first frame and on the frame after each top reset, because the step below
		// moves topX off the start value. From -144, top needs 63 steps of 4.5 to reach -144 +
		// 283.5 = 139.5, which is at least 139.
		if(topX == startTopX)
			MissionButtonAnimation();
		// A step happens only if the previous step was at most one second earlier.
		if(Time.time - time <= 1f)
		{
			topX += 4.5f;
			bottomX -= 4.5f;
			rightY -= 4.5f;
			leftY += 4.5f;
			time = Time.time;
		}

		if(topX >= startBottomX)
		{
			topSprite.SetActive(false);
			topX = startTopX;
			StartCoroutine(WaitForTop());
		}
		
		if(bottomX <= startTopX)
		{
			bottomSprite.SetActive(false);
			bottomX = startBottomX;
			StartCoroutine(WaitForBottom());
		}
		
		// With the defaults, right passes -32 - 54 = -86 after 30 steps (47 - 135 = -88). It
		// restarts only on a frame where top is at its reset value and is hidden otherwise.
		if(rightY <= startLeftY - 54 && topX == startTopX)
			 StartCoroutine(WaitForRight());
		else if(rightY <= startLeftY - 54 && topX != startTopX ) 
			rightSprite.SetActive(false);
		
		if(leftY >= startRightY + 55 && topX == startTopX)
			 StartCoroutine(WaitForLeft());
		else if(leftY >= startRightY + 55 && topX != startTopX )
			leftSprite.SetActive(false);
		
		
		leftSprite.transform.localPosition = new Vector3(leftSprite.transform.localPosition.x, leftY, leftSprite.transform.localPosition.z);
		rightSprite.transform.localPosition = new Vector3(rightSprite.transform.localPosition.x, rightY , rightSprite.transform.localPosition.z);
		topSprite.transform.localPosition = new Vector3(topX, topSprite.transform.localPosition.y, topSprite.transform.localPosition.z);
		bottomSprite.transform.localPosition = new Vector3(bottomX, bottomSprite.transform.localPosition.y, bottomSprite.transform.localPosition.z);
	}
}
