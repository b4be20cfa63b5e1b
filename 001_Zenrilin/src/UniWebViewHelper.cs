using UnityEngine;

/// <summary>
/// Both values are read from Screen on every access. They are real pixel sizes, so insets computed
/// from them are in pixels too.
/// </summary>
public class UniWebViewHelper {
    /// <summary>
    /// Deprecated since v1.7.0. Please use <see cref="screenHeight"/> to get correct height in retina display.
    /// </summary>
    [System.Obsolete("RunningOnRetinaIOS() is deprecated in ver1.7.0. Use ScreenHeight() and ScreenWidth() and set inset based on that instead.", true)]
    public static bool RunningOnRetinaIOS() { return false; }

    /// <summary>
    /// Height of the screen in pixels.
    /// </summary>
    /// <value>The height of the screen in real pixel.</value>
    public static int screenHeight {
        get {
            return Screen.height;
        }
    }

    /// <summary>
    /// Width of the screen in pixels.
    /// </summary>
    /// <value>The width of the screen in real pixel.</value>
    public static int screenWidth {
        get {
            return Screen.width;
        }
    }

}
