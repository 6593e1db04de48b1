/*
 * Declares button and action kinds as one plain enum.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum ButtonType
{
    /// <summary>
    /// Values are implicit and count from zero, so reordering members renumbers them.
    /// </summary>
    PickupButton,
    UseButton,
    OpenButton,
    InteractButton,
    AttackButton,
    TalkButton,
    TalkFamilyButton,
    HelpButton,
    duck,
    throwBall,
    pause,
    walk,
    run,
    ok,
    DigitalClock,
    shootButton,
    ct2,
    ct1,
    aim
}
