// Plain stand-in for the Unity engine's UI, scene and TextMeshPro API, not the engine: only the
// members that the game's scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>As in the engine, value stays within minValue..maxValue, which start at 0 and 1.</summary>
    public class Slider : Component
    {
        public bool interactable = true;
        float min, max = 1f, current;

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>The host registers the scenes by name (Engine.RegisterScene).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        /// <summary>Progress rises to 0.9 over a few frames; then the scene loads and isDone turns true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.loading = (operation, sceneName);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
