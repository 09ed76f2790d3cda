using UnityEngine;

/// <summary>
/// The speed lever of the HUD. autobotMode is the developers' switch (the S key in the editor
/// cheats) for letting a bot drive.
/// </summary>
public class UISpeedLeveler : MonoBehaviour
{
    public static bool autobotMode;
}
