/*
 * Drives every registered Timer once per frame from two parallel lists: the timer, and the drive
 * type it was last registered with.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimerManager : MonoSingleton<TimerManager> {
    IList<Timer> timerLst;
    IList<DRIVE_TYPE> driveTypeLst;

    protected override void Init() {
        //hide in Hierachy
        gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    // Update is called once per frame
    void Update() {
        for (int i = 0; i < timerLst.Count; i++) {
            // Any type other than ONCE, NONE included, is driven as repeating.
            if (driveTypeLst[i] == DRIVE_TYPE.ONCE) {
                timerLst[i].DriveUpdateOnce();
            }
            else {  //DRIVE_TYPE.TIMES
                timerLst[i].DriveUpdateTimes();
            }
        }
    }

    /// <summary>
    /// 注册timer
    /// </summary>
    public void Regist(Timer _timer, DRIVE_TYPE _driveType) {
        if (_timer == null) {
            return;
        }
        if (timerLst == null) {
            timerLst = new List<Timer>();
            driveTypeLst = new List<DRIVE_TYPE>();
        }
        // An index of -1 means a new timer. Re-registering an existing one only updates its drive
        // type, so a timer is never listed twice.
        int index = timerLst.GetIndex(_timer);
        if (index == -1) {
            timerLst.Add(_timer);
            driveTypeLst.Add(_driveType);
        }
        else {
            driveTypeLst[index] = _driveType;
        }
    }

    /// <summary>
    /// 反注册timer
    /// </summary>
    public void UnRegist(Timer _timer) {
        // Both lists are cut at the same index so they stay aligned.
        int index = timerLst.GetIndex(_timer);
        if (index != -1) {
            timerLst.RemoveAt(index);
            driveTypeLst.RemoveAt(index);
        }
    }
}
