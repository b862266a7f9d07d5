// A stand-in for the game's input, platform and cursor parts (7 Days to Die, InControl), written for this mod
// from its calls; not the game's code. The host presses keys by setting WasPressed for a frame, and picks the
// input style; the device is a Linux PC with a keyboard by default.
namespace InControl
{
    public enum InputControlType { Action1, Action3, Action4, DPadUp, DPadDown, DPadLeft, DPadRight, RightStickButton, LeftStickButton }

    public class PlayerAction
    {
        public bool WasPressed;
    }
}

namespace Platform
{
    [System.Flags]
    public enum DeviceFlag { StandaloneLinux = 1, XBoxSeriesS = 2, XBoxSeriesX = 4, PS5 = 8 }

    public static class DeviceFlags
    {
        public static DeviceFlag Current = DeviceFlag.StandaloneLinux;

        public static bool IsCurrent(DeviceFlag _flags) => (Current & _flags) != 0;
    }

    public interface IPlatform
    {
        PlayerInputManager Input { get; }
    }

    public static class PlatformManager
    {
        class LocalPlatform : IPlatform
        {
            public PlayerInputManager Input { get; } = new PlayerInputManager();
        }

        public static readonly IPlatform NativePlatform = new LocalPlatform();
    }

    public class PlayerInputManager
    {
        public enum InputStyle { Keyboard, Controller }

        public InputStyle CurrentInputStyle = InputStyle.Keyboard;

        public static InputStyle InputStyleFromSelectedIconStyle() => PlatformManager.NativePlatform.Input.CurrentInputStyle;
    }
}

public static class InControlExtensions
{
    // The glyph of a gamepad control, as a sprite in the text.
    public static string GetGamepadSourceString(InControl.InputControlType _type) => "[sp=Gamepad_" + _type + "]";
}

public class PlayerActionsPermanent
{
    public readonly InControl.PlayerAction PageTipsForward = new InControl.PlayerAction();
    public readonly InControl.PlayerAction PageTipsBack = new InControl.PlayerAction();
}

public class PlayerActionsLocal
{
    public readonly PlayerActionsPermanent PermanentActions = new PlayerActionsPermanent();
}

public class CursorController
{
    public bool hidden;

    public void SetCursorHidden(bool isHidden) => hidden = isHidden;
}
