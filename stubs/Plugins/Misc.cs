// Stand-ins for small plug-ins: AppAdvisory's share kit (VSSHARE), the CUIColorPicker script, the
// AnalytiAll analytics wrapper, Unity's NavMeshComponents (NavMeshLink, NavMeshSourceTag,
// LocalNavMeshBuilder) and Standard Assets' HeadBob, plus one empty placeholder type for each
// namespace that the game imports and never uses.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    /// <summary>Takes no real screenshot and opens no share sheet: it records both.</summary>
    public static class VSSHARE
    {
        public static event Action<Texture2D> OnScreenshotTaken;
        public static int ShareButtonOpened { get; private set; }

        public static void DOTakeScreenShot()
        {
            Debug.Log("Share: screenshot taken");
            OnScreenshotTaken?.Invoke(new Texture2D(Screen.width, Screen.height) { name = "Screenshot" });
        }

        public static void DOOpenScreenshotButton()
        {
            ShareButtonOpened++;
            Debug.Log("Share: share button opened");
        }
    }
}

namespace AnalytiAll
{
    public static class EventManager
    {
        /// <summary>Every event logged, newest last; no analytics service is reached.</summary>
        public static readonly List<string> Logged = new List<string>();

        public static void LogEvent(string name, Dictionary<string, string> parameters)
        {
            var text = name;
            if (parameters != null)
                foreach (var p in parameters) text += " " + p.Key + "=" + p.Value;
            Logged.Add(text);
            Debug.Log("Analytics: " + text);
        }
    }
}

public class CUIColorPicker : MonoBehaviour
{
    [SerializeField] Color color = Color.red;
    Action<Color> onValueChange;

    public Color Color
    {
        get { return color; }
        set
        {
            color = value;
            onValueChange?.Invoke(color);
        }
    }

    public void SetOnValueChangeCallback(Action<Color> callback) { onValueChange = callback; }

    /// <summary>Stand-in for the player's drag on the hue and saturation boxes: picks the colour given as RRGGBB.</summary>
    public void Pick(string rrggbb)
    {
        int v = Convert.ToInt32(rrggbb, 16);
        Color = new Color32((byte)(v >> 16), (byte)(v >> 8), (byte)v, 255);
    }
}

public class NavMeshSourceTag : MonoBehaviour { }

public class LocalNavMeshBuilder : MonoBehaviour
{
    public void UpdateNavMesh(bool asyncUpdate = false) { }
}

namespace UnityEngine.AI
{
    public class NavMeshLink : MonoBehaviour
    {
        public void UpdateLink() { }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class HeadBob : MonoBehaviour { }
}

namespace DG.Tweening { public static class DOTween { } }
namespace StansAssets.Foundation.Async { public static class CoroutineUtility { } }
namespace StansAssets.MobileAnalytics { public static class MobileAnalytics { } }
namespace Utilities { public static class Placeholder { } }
namespace UnityEngine.Advertisements { public static class Advertisement { } }
namespace UnityEngine.Rendering.PostProcessing { public class PostProcessVolume : MonoBehaviour { } }
