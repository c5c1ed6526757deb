/*
 * Holds shared shop upgrade state: a count of upgradable items, whose setter raises
 * OnCouldUpgradeNumChangeEvent with the new value on every assignment, even an unchanged one, plus
 * flags for forced powerup and role-upgrade flows.
 */
using System;
using UnityEngine;

public class PowerupLogic
{
    public PowerupLogic()
	{
        // No handler can be subscribed during construction, so this assignment raises nothing.
        CouldUpgradeItemNumbers = 0;
        IsForcePowerup = false;
	}

    int couldUpgradeItemNumbers;
    public int CouldUpgradeItemNumbers
    {
        get
        {
            return couldUpgradeItemNumbers;
        }

        set
        {
            couldUpgradeItemNumbers = value;

            if (null != OnCouldUpgradeNumChangeEvent)
            {
                OnCouldUpgradeNumChangeEvent(couldUpgradeItemNumbers);
            }
        }
    }

    public event Action<int> OnCouldUpgradeNumChangeEvent;
    public bool IsFirst;
    public bool IsForcePowerup;
    public bool IsForceUpgradeRole;

    public void ForcePowerup()
    {
        IsForcePowerup = true;
    }
}
