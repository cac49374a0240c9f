using System.Collections.Generic;
using UnityEngine;

namespace BE{
	/// <summary>
	/// Keeps inactive copies of a prefab, made ahead of time.
	/// </summary>
	public class BEObjectPool {

		private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

		public static void AddPoolItem(GameObject prefab, int count){
			List<GameObject> pool;
			if(!pools.TryGetValue(prefab, out pool)){
				pool = new List<GameObject>();
				pools[prefab] = pool;
			}
			for(int i=0;i<count;i++){
				GameObject item = (GameObject)Object.Instantiate(prefab);
				item.SetActive(false);
				pool.Add(item);
			}
		}
	}
}
