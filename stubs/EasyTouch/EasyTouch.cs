// Stand-in for the EasyTouch touch-control asset (EasyButton, EasyJoystick, MovingJoystick): the
// asset is not rebuilt here. The host presses buttons and moves sticks; each raises the asset's
// static events with its object's name while it is activated and its offset keeps it on the screen.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonHandler(string buttonName);
    public static event ButtonHandler On_ButtonDown;
    public static event ButtonHandler On_ButtonUp;

    public Vector2 Offset;
    public bool isActivated = true;
    public Texture2D NormalTexture;
    public Texture2D ActiveTexture;

    /// <summary>Off screen once pushed a screen's width or height aside, as the game hides controls.</summary>
    public bool onScreen => Mathf.Abs(Offset.x) < Screen.width && Mathf.Abs(Offset.y) < Screen.height;

    /// <summary>The host's press (true) or release (false); false when the button takes no touch.</summary>
    public bool Touch(bool down)
    {
        if (!isActivated || !onScreen) return false;
        (down ? On_ButtonDown : On_ButtonUp)?.Invoke(name);
        return true;
    }
}

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;

    public Vector2 JoystickPositionOffset;
    /// <summary>Where the host holds the stick; zero is the centre.</summary>
    public Vector2 axis;
    bool moving;

    public bool onScreen => Mathf.Abs(JoystickPositionOffset.x) < Screen.width && Mathf.Abs(JoystickPositionOffset.y) < Screen.height;

    void Update()
    {
        if (!onScreen) return;
        var move = new MovingJoystick { joystickName = name, joystickAxis = axis };
        if (axis.x != 0 || axis.y != 0) { moving = true; On_JoystickMove?.Invoke(move); }
        else if (moving) { moving = false; On_JoystickMoveEnd?.Invoke(move); }
    }
}
