/*
 * Keeps a fixed array of inactive instances of one prefab and hands them out. CreatePool fills the
 * array, GetObject activates and returns the first inactive instance, and callers give an object
 * back by deactivating it.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
	/// <summary> 現在オブジェクトプールの領域に確保しているゲームオブジェクト </summary>
	GameObject[] ObjectPool;

	/// <summary> プールするオブジェクトのプレハブ </summary>
	GameObject ObjectToPool;

	/// <summary> オブジェクトプールを作成するメソッド </summary>
	public void CreatePool (GameObject ObjectToPool, int numberOfObjects)
	{
		//オブジェクトプールの領域を確保
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;        
            
		//プールの数だけゲームオブジェクトを生成
		for (int i = 0; i < ObjectPool.Length; i++) {
			ObjectPool [i] = Instantiate (ObjectToPool);
			ObjectPool [i].SetActive (false);
		}
	}

	/// <summary> オブジェクトプールからゲームオブジェクトを取得するメソッド </summary>
	public GameObject GetObject ()
	{
		// A slot whose object was destroyed is refilled inactive but not returned in the same
		// call; null comes back when no live inactive object is found.
		for (int i = 0; i < ObjectPool.Length; i++) {
			
			//プールの限界数まで探索
			if (ObjectPool [i]) {
				//i番目のゲームオブジェクトがNULLではない場合
				//i番目のオブジェクトが非アクティブならそれを返してループを抜ける
				if (!ObjectPool [i].activeSelf) {
					ObjectPool [i].SetActive (true);
					return ObjectPool [i];
				}
			} else {
				//i番目のオブジェクトが生成されていない場合、新しく生成する
				ObjectPool [i] = Instantiate (ObjectToPool);
				ObjectPool [i].SetActive (false);
			}
		}
		
		//すべてのゲームオブジェクトがアクティブだった場合
		return null;
	}

}
