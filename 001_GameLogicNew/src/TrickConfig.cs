/*
 * A lazily built singleton holding fixed tables that map each accelerate, decelerate, bounce and
 * mud trap type to its parameter struct. The private constructor fills all four dictionaries at
 * once. Instance creates the object on first access using double-checked locking, so concurrent
 * first calls still build only one instance. The maps are public fields of mutable dictionaries,
 * so a change made through one caller is seen by every other caller.
 */
using UnityEngine;
using System.Collections;

public class TrickConfig {
    private static TrickConfig instance;
    public System.Collections.Generic.IDictionary<AccelerateType, AccelerateInfo> AccelerateTrickInfoMap;
    public System.Collections.Generic.IDictionary<DecelerateType, DecelerateInfo> DecelerateTrickInfoMap;
    public System.Collections.Generic.IDictionary<BounceType, BounceInfo> BounceTrickInfoMap;
    public System.Collections.Generic.IDictionary<MudTrpType, MudInfo> MudTrickInfoMap;
    private TrickConfig()
    {
        // Each entry's arguments are type, ZDistance, ZSpeed, SpeedFactor and UVAnimSpeed. Every
        // key matches the type stored in its value, and SpeedFactor is 1 in every entry.
        AccelerateTrickInfoMap = new System.Collections.Generic.Dictionary<AccelerateType, AccelerateInfo>
        {
            { AccelerateType.Accelerate1, new AccelerateInfo(AccelerateType.Accelerate1, 25f, 50f, 1f, 0.8f) },
            { AccelerateType.Accelerate2, new AccelerateInfo(AccelerateType.Accelerate2, 50f, 65f, 1f, 1f) },
            { AccelerateType.Accelerate3, new AccelerateInfo(AccelerateType.Accelerate3, 6f, 5f, 1f, 0.5f) },
            { AccelerateType.Accelerate4, new AccelerateInfo(AccelerateType.Accelerate4, 40f, 90f, 1f, 1.6f) },
            { AccelerateType.Accelerate5, new AccelerateInfo(AccelerateType.Accelerate5, 100f, 70f, 1f, 1.2f) },
            { AccelerateType.Accelerate6, new AccelerateInfo(AccelerateType.Accelerate6, 15f, 40f, 1f, 0.6f) },
            { AccelerateType.Accelerate7, new AccelerateInfo(AccelerateType.Accelerate7, 30f, 70f, 1f, 1.2f) }
        };

        // Same argument order as the accelerate table. UVAnimSpeed is negative in every entry,
        // which makes DecelerateTrick scroll its texture in the opposite direction.
        DecelerateTrickInfoMap = new System.Collections.Generic.Dictionary<DecelerateType, DecelerateInfo>
        {
            { DecelerateType.Decelerate1, new DecelerateInfo(DecelerateType.Decelerate1, 5f, 5f, 1f, -0.5f) },
            { DecelerateType.Decelerate2, new DecelerateInfo(DecelerateType.Decelerate2, 4f, 5f, 1f, -1f) },
            { DecelerateType.Decelerate3, new DecelerateInfo(DecelerateType.Decelerate3, 5f, 3f, 1f, -0.8f) },
            { DecelerateType.Decelerate4, new DecelerateInfo(DecelerateType.Decelerate4, 40f, 90f, 1f, -1.6f) },
            { DecelerateType.Decelerate5, new DecelerateInfo(DecelerateType.Decelerate5, 100f, 70f, 1f, -1.2f) }
        };

        // Arguments are type, ZSpeed, YHeight and SpeedFactor. Bounce7 and Bounce8 carry negative
        // Z speeds, and SpeedFactor is 1 throughout.
        BounceTrickInfoMap = new System.Collections.Generic.Dictionary<BounceType, BounceInfo>
        {
            { BounceType.Bounce1, new BounceInfo(BounceType.Bounce1, 20f, 6f, 1f) },
            { BounceType.Bounce2, new BounceInfo(BounceType.Bounce2, 20f, 8f, 1f) },
            { BounceType.Bounce3, new BounceInfo(BounceType.Bounce3, 40f, 5f, 1f) },
            { BounceType.Bounce4, new BounceInfo(BounceType.Bounce4, 25f, 6f, 1f) },
            { BounceType.Bounce5, new BounceInfo(BounceType.Bounce5, 10f, 3f, 1f) },
            { BounceType.Bounce6, new BounceInfo(BounceType.Bounce6, 5f, 5.5f, 1f) },
            { BounceType.Bounce7, new BounceInfo(BounceType.Bounce7, -10f, 4f, 1f) },
            { BounceType.Bounce8, new BounceInfo(BounceType.Bounce8, -20f, 5.5f, 1f) },
            { BounceType.Bounce9, new BounceInfo(BounceType.Bounce9, 3f, 4f, 1f) },
            { BounceType.Bounce10, new BounceInfo(BounceType.Bounce10, 30f, 2f, 1f) }
        };

        // CountFactor rises from 2 to 6. MudTrpLogic requires that many counted swipes before each
        // mud image changes.
        MudTrickInfoMap = new System.Collections.Generic.Dictionary<MudTrpType, MudInfo>
        {
            { MudTrpType.MudTrp1, new MudInfo(MudTrpType.MudTrp1, 2) },
            { MudTrpType.MudTrp2, new MudInfo(MudTrpType.MudTrp2, 3) },
            { MudTrpType.MudTrp3, new MudInfo(MudTrpType.MudTrp3, 4) },
            { MudTrpType.MudTrp4, new MudInfo(MudTrpType.MudTrp4, 5) },
            { MudTrpType.MudTrp5, new MudInfo(MudTrpType.MudTrp5, 6) }
        };
    }

    private static readonly object lockHelper = new object();
    public static TrickConfig Instance
    {
        get
        {
            // The outer check avoids taking the lock once the instance exists. The inner check,
            // done under the lock, stops two threads that both passed the outer check from each
            // constructing an instance.
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new TrickConfig();
                    }
                }
            }

            return instance;
        }
        private set { }
    }
}
