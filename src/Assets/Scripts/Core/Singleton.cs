/*
 * Lazily creates one instance of T through its parameterless constructor on the first Instance
 * access. Dispose clears the static field, so the next access builds a new one.
 */
using UnityEngine;

namespace Base
{
    /// <summary>
    /// Singleton Pattern to be used with standard objects (stack allocated).
    /// </summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        /// <summary>
        /// Static per closed type, so each T has its own slot.
        /// </summary>
        protected static T staticInstance = null;

        static Singleton() { }
        protected Singleton() { }

        public static T Instance {
            get {
                if( Singleton<T>.staticInstance == null ) {
                    Singleton<T>.staticInstance = new T();
                }

                return Singleton<T>.staticInstance;
            }
        }

        public virtual void Dispose() {
            Singleton<T>.staticInstance = null;
        }
    }
}
