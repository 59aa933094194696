/*
 * Keeps one list of inactive instances per prefab, all parented under a created "ObjectPool"
 * object. Instances are matched to prefabs by name. Awake fills each list, GetObjectForType takes
 * the oldest instance out, and PoolObject puts one back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolNew : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other code can only use it after this pool has awoken.
	/// </summary>
	public static ObjectPoolNew instance;
	public GameObject[] objectPrefabs;
	public List<GameObject>[] pooledObjects;

	public int[] amountToBuffer;
	public int defaultBufferAmount = 3;
	
	protected GameObject containerObject;

	void Awake () {
		instance = this;
		containerObject = new GameObject("ObjectPool");
		//loop through the objects prefabs and make a new list for each one
		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		int i = 0;
		foreach(GameObject objectPrefab in objectPrefabs) {
			pooledObjects[i] = new List<GameObject>();
			int bufferAmount;
			
			// For example, with three prefabs and amountToBuffer {5}, the buffers hold 5, 3 and 3
			// instances.
			if (i < amountToBuffer.Length) bufferAmount = amountToBuffer[i];
			else bufferAmount = defaultBufferAmount;
			for (int j = 0; j < bufferAmount; j++) {
				GameObject newObj = Instantiate(objectPrefab);
				// Removes Unity's "(Clone)" suffix, so that PoolObject can match the instance by
				// prefab name.
				newObj.name = objectPrefab.name;
				PoolObject (newObj);
			}
			
			i++;
		}
	}
	
	public GameObject GetObjectForType (string objectType, bool onlyPooled, Vector3 position) {
		
		for (int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			if (prefab.name == objectType) {
				if (pooledObjects [i].Count > 0) {
					// Takes from the front of the list, so the oldest pooled instance is reused
					// first.
					GameObject pooledObject = pooledObjects [i][0];
					
					pooledObjects [i].RemoveAt (0);
					// Detaches the object from the pool container before placing it and activating
					// it.
					pooledObject.transform.parent = null;
					
					pooledObject.transform.position = position;
					pooledObject.SetActive (true);
				
					return pooledObject;
				}
				else if(!onlyPooled) {
					Debug.Log("Not Pooled.......");
					// A fresh instance takes the prefab's name, so it can be pooled back, and is moved to position.
					GameObject newObj = Instantiate(objectPrefabs[i]);
					newObj.name = objectPrefabs[i].name;
					newObj.transform.position = position;
					return newObj;
				}
				// Reached when onlyPooled is true and the list is empty, so null is returned. An
				// unknown name also gives null.
				break;
			}
		}
	
		return null;
	}
	
	public void PoolObject (GameObject obj) {
		for (int i = 0; i < objectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left as it is, still active and outside
			// the pool.
			if (objectPrefabs[i].name == obj.name) {
				obj.SetActive (false);
				obj.transform.parent = containerObject.transform;
				pooledObjects [i].Add (obj);
				return;
			}
		}
		
	}
}
