/*
 * Holds level-number sprites assigned in the inspector and maps a level number to one of them.
 */
using UnityEngine;

public class NumberSprites : MonoBehaviour {
	public Sprite level1;
	public Sprite level2;
	public Sprite level3;
	public Sprite level4;
	public Sprite level5;
	public Sprite level6;
	public Sprite level7;
	public Sprite level8;
	public Sprite level9;
	public Sprite level10;
	public Sprite level11;
	public Sprite level12;
	public Sprite level13;
	
	public Sprite level14;
	public Sprite level15;
	public Sprite level16;
	public Sprite level17;
	public Sprite level18;
	public Sprite level19;
	public Sprite level20;
	public Sprite level21;
	public Sprite level22;
	public Sprite level23;
	public Sprite level24;
	public Sprite level25;
	public Sprite level26;
	public Sprite level27;
	public Sprite level28;
	public Sprite level29;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only 1 to 9 map to their own sprite; every other value, including 0, negatives and 11 to 29,
	/// returns level10, so this method never returns level11 to level29.
	/// </summary>
	private Sprite getSprite(int levelNumber){
		switch (levelNumber) {
			case 1:
				return level1;
			case 2: return level2;
			case 3: return level3;
			case 4: return level4;
			case 5: return level5;
			case 6: return level6;
			case 7: return level7;
			case 8: return level8;
			case 9: return level9;
			default: return level10;
			}
	}
}
