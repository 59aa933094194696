// Stand-in for the Unity engine (Resources): loads text prefabs from Resources/<path>.prefab beside the program.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return PrefabLoader.Load(path); }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type systemTypeInstance) { var o = Load(path); return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
