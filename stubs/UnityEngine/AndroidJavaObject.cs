// Stand-in for Unity's Android Java bridge (not the real engine, no Android activity): each call is written to standard output.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject(string className, params object[] args) { }

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		/// <summary>
		/// Here this only prints the call; Unity invokes the Java method.
		/// </summary>
		public void Call(string methodName, params object[] args) {
			Console.WriteLine("AndroidJavaObject.Call: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		// No Java reference is held here, so there is nothing to release.
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
