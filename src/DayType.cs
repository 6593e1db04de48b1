/*
 * Declares three day conditions, with implicit values and DayTime as zero.
 */
using UnityEngine;

public enum DayType
{
    DayTime,
    NightTime,
    RainTime
}
