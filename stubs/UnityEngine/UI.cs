// Stand-in for the Unity engine: UI components, UnityEvent and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable] public abstract class UnityEventBase {
        [SerializeField] internal List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() { calls.Clear(); }
    }

    [Serializable] public class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    [Serializable] public class UnityEvent<T0> : UnityEventBase {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Mask : Behaviour { }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();

        /// <summary> A click does nothing while the button or its object is disabled. </summary>
        public void Click() { if (isActiveAndEnabled) onClick.Invoke(); }
    }

    public class ToggleGroup : Behaviour { }

    public class Toggle : Behaviour {
        [SerializeField] bool on;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary> Raises onValueChanged only on a change; turning on turns the rest of the group off. </summary>
        public bool isOn {
            get { return on; }
            set {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (var t in Engine.All<Toggle>().Where(t => t != this && t.group == group)) t.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single }

    public struct Scene {
        public string name { get; internal set; }
    }

    public static class SceneManager {
        /// <summary> The host's builder for each scene name. </summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary> Loads at the end of the frame: every root object not kept goes, then the scene is built. </summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }

        internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = null; }
    }
}
