/*
 * Gives a MonoBehaviour subclass one shared Instance: the first read finds an object of type T in
 * the scene and caches it, and CheckInstance destroys the whole GameObject of any other copy.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviourを継承したクラスをシングルトン化するクラス
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// クラスのインスタンス(singleton)
    /// </summary>
    private static T instance;

    /// <summary>
    /// クラスのインスタンス(singleton)を取得する
    /// </summary>
    public static T Instance
    {
        get
        {
            // Unity's null check also treats a destroyed object as null, so the search runs again
            // after the cached one is destroyed.
            if (instance == null)
            {
                instance = (T) FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// インスタンスのチェックを行い、他のインスタンスと差し替え
    /// </summary>
    void Awake()
    {
        CheckInstance();
    }

    /// <summary>
    /// インスタンスのチェックを行い、他のインスタンスと差し替え
    /// </summary>
    protected bool CheckInstance()
    {
        if (this == Instance)
        {
            return true;
        }
        Destroy(gameObject);
        return false;
    }
}
