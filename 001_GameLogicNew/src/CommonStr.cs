/*
 * Holds shared tag-like strings in a lazily created singleton and a small speed helper. SlowDown
 * turns an initial speed into a speed that falls linearly with time and is clamped at zero.
 * Callers create or Init it once, then call Update once per frame.
 */
using UnityEngine;

public class CommonStr
{
    private static CommonStr instance;

    private CommonStr() {
    }

    public static CommonStr Instance
    {
        get
        {
            // Double-checked locking: the outer test avoids taking the lock once the instance
            // exists, and the inner test stops two threads that both saw null from creating two
            // instances.
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new CommonStr();
                    }
                }
            }
            return instance;
        }
        private set { }
    }

    private static readonly object lockHelper = new object();

    public string CarStr = "Car";
    public string BridgeStr = "Bridge";
    public string MuQiaoStr = "MuQiao";
    public string DeathStr = "Death";
    public string RivalStr = "Rival";
    public string PlayerStr = "Player";
    public string WeaponStr = "Weapon";
    public string BossWeaponStr = "BossWeapon";

    public string BounceTrickStr = "BounceTrick";
    public string DeBounceTrickStr = "DeBounceTrick";
    public string AccelerateTrickStr = "AccelerateTrick";
    public string DecelerateTrickStr = "DecelerateTrick";
    public string MudTrickStr = "MudTrick";

    public string SlowActionStr = "SlowAction"; 

}



public class SlowDown
{
    private float slowRate ;
    private float initSpeed ;
    private float timeCount ;
    private float curSpeed ;

    public SlowDown(float _disLength,float _initSpeed)
    {
        Init(_disLength, _initSpeed);
    }

    public void Init(float _disLength, float _initSpeed)
    {
        initSpeed = _initSpeed;
        // Deceleration is 3v²/(2d). For example, initSpeed 10 and disLength 15 give 300/30 = 10
        // per second, so speed is 5 after 0.5 s and 0 after 1 s. With constant deceleration, the
        // distance covered before stopping is v²/(2·rate), which equals disLength/3.
        slowRate = (3*_initSpeed*_initSpeed) / (2 * _disLength);
        timeCount = 0;
        curSpeed = 0 ;
    }

    public float Update()
    {
        // timeCount grows before it is used, so even the first call returns a speed below
        // initSpeed. Once the computed speed goes negative, every later call returns 0.
        timeCount += Time.deltaTime;
        curSpeed = initSpeed - timeCount * slowRate;
        return curSpeed > 0 ? curSpeed : 0 ;
    }
}
