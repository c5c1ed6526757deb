/*
 * Counts frame time toward a target and calls a callback, once (ONCE) or repeatedly (TIMES), when
 * TimerManager drives it each frame; every Timer registers itself there. IsFinish doubles as the
 * stopped flag, so a new or reset timer stays stopped until StartCount.
 */
using System;
using UnityEngine;

public enum DRIVE_TYPE {
    NONE,
    ONCE,
    TIMES,
}

public class Timer {
    float srcTime;
    float timeCounter;
    Action callBack;
    DRIVE_TYPE driveType;
    public bool IsFinish { get; private set; }
    public Timer(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE, float _conditionTime = 0.0f, Action _callBack = null) {
        srcTime = _conditionTime;
        callBack = _callBack;
        driveType = _driveType;
        timeCounter = 0;
        IsFinish = true;
        TimerManager.instance.Regist(this, driveType);
    }
    
    public void DriveUpdateOnce() {
        if (IsFinish) {
            return;
        }
        
        // The check comes before the increment, so the callback fires on the first frame after the
        // counter reaches the target, and a target of 0 fires on the first frame after StartCount.
        if (timeCounter >= srcTime) {
            IsFinish = true;
            if (callBack != null) {
                callBack();
            }
        }
        else {
            timeCounter += Time.deltaTime;
        }
    }

    public void DriveUpdateTimes() {
        if (IsFinish) {
            return;
        }

        // Repeats: it fires and restarts from 0 until it is paused.
        if (timeCounter >= srcTime) {
            timeCounter = 0;
            if (callBack != null) {
                callBack();
            }
        }
        else {
            timeCounter += Time.deltaTime;
        }
    }

    /// <summary>
    /// A stored value is replaced only by a positive time, a non-null callback or a type other than
    /// NONE. The counter is always zeroed, the timer stopped and its type re-registered.
    /// </summary>
    public Timer Reset(DRIVE_TYPE _driveType=DRIVE_TYPE.NONE,float _conditionTime = -1.0f, Action _callBack = null) {
        if (_conditionTime > 0) {
            srcTime = _conditionTime;
        }
        if (_callBack != null) {
            callBack = _callBack;
        }
        if (_driveType != DRIVE_TYPE.NONE) {
            driveType = _driveType;
        }
        timeCounter = 0;
        IsFinish = true;
        TimerManager.instance.Regist(this, driveType);
        return this;
    }

    public void PauseCount(bool _state) {
        // True pauses and false resumes, through IsFinish.
        IsFinish = _state; 
    }
    
    public void StartCount() {
        IsFinish = false;
    }
}
