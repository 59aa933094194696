using UnityEngine;
using System.Collections;

// One per mission level. The main player is the character that carries DemoFppCharaCS and the
// HealthManager (animals chase it and measure their reach to it); the active player is the object
// tagged ActivePlayer that enemies aim at and check their line of sight to. It hands out pooled
// bullets and blood effects, and holds the level's story-mode flag and high-value target count.
public class ModeController : MonoBehaviour
{
	public static bool isStoryModeActive;
	public static int HIGH_VALUE_TARGET_COUNT;
	public GameObject mainPlayer;
	public GameObject activePlayer;
	public GameObject enemyBullet;
	public GameObject bloodEffect;
	public float bloodLifetime = 2f;

	void Awake()
	{
		isStoryModeActive = false;
	}

	public GameObject getActivePlayer()
	{
		if (!activePlayer) activePlayer = GameObject.FindGameObjectWithTag("ActivePlayer");
		return activePlayer;
	}

	public GameObject getMainPlayer()
	{
		if (!mainPlayer)
		{
			DemoFppCharaCS chara = FindObjectOfType(typeof(DemoFppCharaCS)) as DemoFppCharaCS;
			mainPlayer = chara ? chara.gameObject : getActivePlayer();
		}
		return mainPlayer;
	}

	// Never null: without a bullet prefab a plain one is made here.
	public GameObject getEnemyBullet()
	{
		if (!enemyBullet)
		{
			enemyBullet = new GameObject("EnemyBullet");
			enemyBullet.AddComponent<Bullet>();
			enemyBullet.SetActive(false);
		}
		return take(enemyBullet);
	}

	// Null when the level has no blood effect; far hits get a larger splash so it stays visible.
	public GameObject getBloodEffect(float distance)
	{
		if (!bloodEffect) return null;
		GameObject blood = take(bloodEffect);
		blood.transform.localScale = Vector3.one * Mathf.Max(1f, distance / 50f);
		StartCoroutine(giveBack(blood));
		return blood;
	}

	GameObject take(GameObject prefab)
	{
		GameObject go = ObjectPoolNew.instance ? ObjectPoolNew.instance.GetObjectForType(prefab.name, true, transform.position) : null;
		if (!go) go = Instantiate(prefab);
		go.SetActive(true);
		return go;
	}

	IEnumerator giveBack(GameObject blood)
	{
		yield return new WaitForSeconds(bloodLifetime);
		if (ObjectPoolNew.instance) ObjectPoolNew.instance.PoolObject(blood);
		if (blood && blood.activeSelf) Destroy(blood);
	}
}
