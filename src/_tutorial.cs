/// <summary>The tutorial hints that TutorialManager.ShowOrHide shows or hides.</summary>
public enum _tutorial
{
    Joystick,
    UseButton,
    PickUp,
    Open,
    swipe,
    Level1,
    Level2,
    insects,
    snowballs,
    timer,
    foodTimer,
    snowmanOk,
    snomanScale,
    duckTutorial,
    throwBallTutorial,
    kickTutorial,
    defendTutorial,
    dragFoodTutorial
}
