/*
 * A singleton base for components. Instance returns the registered object, or if there is none,
 * creates a new GameObject with the component. Awake registers the first instance and destroys the
 * GameObject of any later duplicate. The DontDestroyOnLoad variant also keeps the first instance's
 * root object across scene loads.
 */
using UnityEngine;

public abstract class SingleMono<T> : MonoBehaviour where T : SingleMono<T> {
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
            }
            return instance;
        }
    }

    protected bool Awake() {
        if (instance != null) {
            if (instance != this) {
                Debug.Log(string.Format("删除不唯一的单例在:{0}<{1}>", gameObject.name, GetType().ToString()));
                enabled = false;
                Destroy(gameObject);
                return false;
            }
        }
        else {
            instance = (T) this;
        }


        return true;
    }
}

public class SingleMonoDontDestroyOnLoad<T> : SingleMono<T>
    where T : SingleMonoDontDestroyOnLoad<T> {
    protected new void Awake() {
        if (base.Awake()) {
            DontDestroyOnLoad(gameObject.transform.root.gameObject);
        }
    }
}
