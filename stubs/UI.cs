// Stand-in for the Unity engine's UI and scene members that the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    // The bar runs from 0 to 1, and a value set beyond either end stops there.
    public class Slider : Behaviour
    {
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene asked for is loaded at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
