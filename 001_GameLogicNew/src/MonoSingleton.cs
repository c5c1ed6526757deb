/*
 * Gives each MonoBehaviour subclass T one shared instance. The instance getter returns the cached
 * component, else the first T found in loaded scenes, else a new GameObject with T attached. Awake
 * caches the first instance that wakes and leaves later ones uncached. OnApplicationQuit clears
 * the cache.
 */
using UnityEngine;

/// <summary>
/// Generic Singleton
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    #region Fields
    private static T _instance;
    #endregion

    #region Constructors
    /// <summary>
    /// Protected constructor
    /// </summary>
    protected MonoSingleton() { }
    #endregion

    #region Properties
    /// <summary>
    /// Singleton<T> instance
    /// </summary>
    public static T instance
    {
        get
        {
            if(_instance == null)
            {
                //在当前挂载的子类里查找，
                _instance = (T)GameObject.FindObjectOfType(typeof(T));
                if(_instance == null)
                {  
                    //每次new出的对象都不是同一个，所以通过一个名字相同的游戏物体上挂载这个类，来保证单例的引用地址是相同的。
                    _instance = new GameObject("Singleton_" + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                    // Init runs only on instances created here, not on ones found in the scene or
                    // cached by Awake.
                    _instance.Init();
                }
            }
            return _instance;
        }
    }
    #endregion

    #region Methods
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
        }
    }
    protected virtual void Init() { }
    void OnApplicationQuit()
    {
        _instance = null;
    }

    #endregion
}
