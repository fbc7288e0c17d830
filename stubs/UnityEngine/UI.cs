// A stand-in for the Unity engine's UI and scene API, not the engine.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<int> loader; // the host builds the level of that index anew
        public static void LoadScene(int sceneBuildIndex) => loader(sceneBuildIndex);
    }
}
