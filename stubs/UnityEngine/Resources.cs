// Stand-in for the Unity engine (Resources): loads text prefabs from Resources/<path>.prefab beside the program.

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return PrefabLoader.Load(path); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
