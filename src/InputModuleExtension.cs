/*
 * Gives every GameObject extension methods that push mouse buttons or touches into two static
 * messages, or return those messages for subscribing. Both messages are shared by all objects, so
 * the object passed in does not pick a channel.
 */
using UnityEngine;
using PririLix.Core;

public static class InputModuleExtension
{
    private static readonly Message<MouseButtons> MouseClick = new Message<MouseButtons>();
    private static readonly Message<Touch> Touch = new Message<Touch>();
    public static void MouseAction(this GameObject obj, MouseButtons button)
    {
        InputModuleExtension.MouseClick.Send(button);
    }

    public static Message<MouseButtons> MouseMessage(this GameObject obj)
    {
        return InputModuleExtension.MouseClick;
    }

    public static void TouchAction(this GameObject obj, Touch touch)
    {
        InputModuleExtension.Touch.Send(touch);
    }

    public static Message<Touch> TouchMessgae(this GameObject obj)
    {
        return InputModuleExtension.Touch;
    }
}
