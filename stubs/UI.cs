// Stand-in for the Unity engine, not the engine itself: the UI components, the click event and the
// scene manager, as far as the game's scripts and their host use them. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        public Transition transition;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>The handlers that a scene wires to a button, as the inspector does.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ForEach(c => c());
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static int activeIndex;

        /// <summary>Raised after a load has unloaded the old scene, so that the host builds the new one.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

        /// <summary>Loads at the end of the frame, as the engine does.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        internal static void Loaded(int index)
        {
            activeIndex = index;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            activeIndex = 0;
            sceneLoaded = null;
        }
    }
}
