/*
 * Lazily creates one shared instance per type argument on the first Instance read. The
 * double-checked lock makes concurrent first reads create only one instance. RoadInfo uses it to
 * share one Imitation.
 */
using System;

/// <summary>
/// m_instance不能作为泛型约束条件，所以使用Activator.CreateInstance<T>(),而这要求public GenericSingletonClass()
/// </summary>
public class Singleton<T> where T:class,new()
{
    private static T _instance;
    
    private static readonly object lockHelper = new object();

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                        _instance = Activator.CreateInstance<T>();
                }
            }
            return _instance;
        }
    }
}
