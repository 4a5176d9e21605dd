/*
 * Binds one scene component of type T to a static Instance, either when Instance is first read
 * (found in the scene) or when the first such component runs Awake, calling OnCreate at that
 * moment. Start then calls OnInit, which subclasses use for setup. The binding is dropped on level
 * load or Dispose, so the next access searches the scene again.
 */
using UnityEngine;

namespace Base
{
    /// <summary>
    /// Singleton Pattern to be used with MonoBehaviour objects.
    /// </summary>
    public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
    {
		public bool dontDestroyOnLoad = false;
        protected static T staticInstance = null;

        static SingletonBehaviour() { }
        protected SingletonBehaviour() { }

        public static T Instance {
            get {
                // Find the object in the scene.
                if( SingletonBehaviour<T>.staticInstance == null ) {
                    SingletonBehaviour<T>.staticInstance = FindObjectOfType(typeof(T)) as T;

                    if( SingletonBehaviour<T>.staticInstance == null ) {
                        // Instance stays null after this, so callers receive null.
                        Debug.LogError( "Forget to add singleton instance to the project: " + typeof(T).Name );
                    }
                    else {
                        SingletonBehaviour<T>.staticInstance.OnCreate();
                    }
                }

                return SingletonBehaviour<T>.staticInstance;
            }
        }

        private void OnLevelWasLoaded( int level ) {        
            SingletonBehaviour<T>.staticInstance = null;
        }

        private void Awake() {
            // If Instance already bound this object before its Awake, OnCreate is not called
            // twice. A second component of T does not replace the bound one.
            if( SingletonBehaviour<T>.staticInstance == null ) {
                SingletonBehaviour<T>.staticInstance = this as T;
                OnCreate();
            }

            if( SingletonBehaviour<T>.staticInstance.dontDestroyOnLoad ) {
                DontDestroyOnLoad( SingletonBehaviour<T>.staticInstance );
            }
        }

        private void Start() {
            OnInit();
        }

        protected virtual void OnInit() { }

        protected virtual void OnCreate() { }

        public virtual void Dispose() {
            SingletonBehaviour<T>.staticInstance = null;
        }

        public static T Create( GameObject gameObject ) {
            return gameObject.AddComponent<T>();
        }
    }
}
