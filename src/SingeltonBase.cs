using UnityEngine;

/// <summary>
/// One live object per type, reached as X.Instance or SingeltonBase&lt;X&gt;.Instance. A manager on a
/// root object (one that is not a screen) stays across level loads, and a later copy of it removes
/// itself; a screen's singleton is replaced by the newest copy.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;
	static bool kept;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		if (instance != null && instance != this && kept)
		{
			Destroy(this);
			return;
		}
		instance = this as T;
		kept = transform.parent == null && GetComponent<IMenuManager>() == null;
		if (kept)
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
