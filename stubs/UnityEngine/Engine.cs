// Stand-in for the Unity engine's own loop, not the real engine: the host builds the scene and runs the frames through this class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		enum Message { Awake, Start, FixedUpdate, Update, OnGUI, OnLevelWasLoaded, OnCollisionEnter }

		static readonly string[] messageNames = Enum.GetNames(typeof(Message));
		static readonly Dictionary<Type, MessageMethod[]> messageCache = new Dictionary<Type, MessageMethod[]>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static bool building;
		static double sceneTime;
		static double fixedTimeLeft;

		#region Host API

		// Ends the running scene (OnLevelWasLoaded(0) to its behaviours), removes all objects, resets Time, Input and the GUI record,
		// then runs build with Awake deferred and sends Awake to the components of active non-prefab objects in the order they were added.
		public static void LoadScene(Action build)
		{
			foreach (Component component in components.ToArray())
				if (component is Behaviour && !component.destroyed && InScene(component.gameObject))
					Send(component, Message.OnLevelWasLoaded, 0);

			foreach (GameObject gameObject in objects) {
				gameObject.destroyed = true;
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			pendingDestroys.Clear();

			sceneTime = fixedTimeLeft = 0.0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.realtimeSinceStartup = 0f;
			Input.Reset();
			GUI.Reset();

			building = true;
			try {
				build();
			}
			finally {
				building = false;
			}
			foreach (Component component in components.ToArray())
				AwakeIfLive(component);
		}

		// Keeps a root object (and its children) out of the running scene; Object.Instantiate copies it into the scene.
		public static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
		}

		// One frame of deltaTime unscaled seconds: Start, the fixed steps (FixedUpdate, then contacts) that fit in the scaled time,
		// Update, OnGUI between GUI.BeginFrame and GUI.EndFrame, the destroys that are due, then Input.EndFrame.
		public static void RunFrame(float deltaTime)
		{
			Time.realtimeSinceStartup += deltaTime;
			float scaled = deltaTime * Time.timeScale;

			foreach (Component component in components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if ((object)behaviour != null && !behaviour.started && behaviour.awoken && IsEnabledAndLive(behaviour)) {
					behaviour.started = true;
					Send(behaviour, Message.Start, null);
				}
			}

			float step = Time.fixedDeltaTime;
			fixedTimeLeft += scaled;
			while (step > 0f && fixedTimeLeft >= step - 1E-07) {
				fixedTimeLeft -= step;
				Time.deltaTime = step;
				Broadcast(Message.FixedUpdate);
				RunContacts();
			}

			sceneTime += scaled;
			Time.deltaTime = scaled;
			Broadcast(Message.Update);
			GUI.BeginFrame();
			Broadcast(Message.OnGUI);
			GUI.EndFrame();
			RunDestroys();
			Input.EndFrame();
		}

		#endregion

		#region Scene

		// Not destroyed, not in a prefab.
		static bool InScene(GameObject gameObject)
		{
			for (Transform t = gameObject.transform; (object)t != null; t = t.parent)
				if (t.gameObject.isPrefab || t.gameObject.destroyed)
					return false;
			return true;
		}

		// Active in the hierarchy.
		internal static bool IsActive(GameObject gameObject)
		{
			for (Transform t = gameObject.transform; (object)t != null; t = t.parent)
				if (!t.gameObject.activeSelf)
					return false;
			return true;
		}

		// In the running scene and active: gets messages, is found and hit.
		internal static bool IsLive(GameObject gameObject)
		{
			for (Transform t = gameObject.transform; (object)t != null; t = t.parent) {
				GameObject g = t.gameObject;
				if (!g.activeSelf || g.isPrefab || g.destroyed)
					return false;
			}
			return true;
		}

		static bool IsEnabledAndLive(Behaviour behaviour)
		{
			return behaviour.enabled && !behaviour.destroyed && IsLive(behaviour.gameObject);
		}

		internal static void AwakeIfLive(Component component)
		{
			if (building || component.awoken || component.destroyed || !IsLive(component.gameObject))
				return;
			component.awoken = true;
			Send(component, Message.Awake, null);
		}

		internal static void AwakeHierarchy(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
				AwakeIfLive(component);
			foreach (Transform child in gameObject.transform.children.ToArray())
				AwakeHierarchy(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, sceneTime + t));
		}

		static void RunDestroys()
		{
			List<Object> due = new List<Object>();
			pendingDestroys.RemoveAll(pending => {
				if (pending.Value > sceneTime)
					return false;
				due.Add(pending.Key);
				return true;
			});
			if (due.Count == 0)
				return;
			foreach (Object obj in due)
				DestroyNow(obj);
			components.RemoveAll(component => component.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject gameObject = obj as GameObject;
			Component component = obj as Component;
			if ((object)gameObject != null) {
				gameObject.transform.Attach(null);
				DestroyHierarchy(gameObject);
			}
			else if ((object)component != null) {
				if (component is Transform)
					return;
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			else
				obj.destroyed = true;
		}

		static void DestroyHierarchy(GameObject gameObject)
		{
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			foreach (Transform child in gameObject.transform.children)
				DestroyHierarchy(child.gameObject);
		}

		#endregion

		#region Contacts

		const float CONTACT_OFFSET = 0.001f;

		// For each body, the segment from its last position to its new one against the other enabled colliders whose object has OnCollisionEnter.
		static void RunContacts()
		{
			Component[] all = components.ToArray();
			foreach (Component component in all) {
				Rigidbody body = component as Rigidbody;
				if ((object)body == null || body.destroyed)
					continue;
				if (!IsLive(body.gameObject)) {
					body.hasLastPosition = false;
					continue;
				}
				if (body.hasLastPosition)
					Contact(body, body.lastPosition, body.transform.position, all);
				body.lastPosition = body.transform.position;
				body.hasLastPosition = true;
			}
		}

		static void Contact(Rigidbody body, Vector3 from, Vector3 to, Component[] all)
		{
			Vector3 move = to - from;
			float length = move.magnitude;
			if (length <= 0f)
				return;
			Ray ray = new Ray(from, move);
			Collider struck = null;
			RaycastHit nearest = new RaycastHit();
			foreach (Component component in all) {
				Collider collider = component as Collider;
				RaycastHit hit;
				if ((object)collider == null || IsInHierarchy(collider.transform, body.transform) || !HasCollisionHandler(collider.gameObject))
					continue;
				if (collider.Raycast(ray, out hit, length) && ((object)struck == null || hit.distance < nearest.distance)) {
					struck = collider;
					nearest = hit;
				}
			}
			if ((object)struck == null)
				return;

			// As in Unity, the body stops at the point of contact, just outside the collider it struck.
			body.transform.position = nearest.point + nearest.normal * CONTACT_OFFSET;
			Collision collision = new Collision();
			collision.collider = body.collider;
			collision.contacts = new ContactPoint[] { new ContactPoint { normal = nearest.normal } };
			foreach (Component component in struck.gameObject.components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if ((object)behaviour != null && IsEnabledAndLive(behaviour))
					Send(behaviour, Message.OnCollisionEnter, collision);
			}
		}

		static bool IsInHierarchy(Transform t, Transform root)
		{
			for (; (object)t != null; t = t.parent)
				if ((object)t == root)
					return true;
			return false;
		}

		static bool HasCollisionHandler(GameObject gameObject)
		{
			foreach (Component component in gameObject.components) {
				Behaviour behaviour = component as Behaviour;
				if ((object)behaviour != null && behaviour.enabled && MessagesOf(behaviour.GetType())[(int)Message.OnCollisionEnter] != null)
					return true;
			}
			return false;
		}

		#endregion

		#region Messages

		static void Broadcast(Message message)
		{
			foreach (Component component in components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if ((object)behaviour != null && behaviour.started && IsEnabledAndLive(behaviour))
					Send(behaviour, message, null);
			}
		}

		// Calls the message method if the component's class (or a base class) has one; an exception is logged and the frame goes on, as in Unity.
		static void Send(Component component, Message message, object argument)
		{
			MessageMethod handler = MessagesOf(component.GetType())[(int)message];
			if (handler == null)
				return;
			try {
				handler.method.Invoke(component, handler.takesArgument ? new object[] { argument } : null);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		sealed class MessageMethod
		{
			internal MethodInfo method;
			internal bool takesArgument;
		}

		static MessageMethod[] MessagesOf(Type type)
		{
			MessageMethod[] methods;
			if (messageCache.TryGetValue(type, out methods))
				return methods;
			methods = new MessageMethod[messageNames.Length];
			for (int i = 0; i < messageNames.Length; i++)
				methods[i] = FindMessage(type, messageNames[i]);
			messageCache[type] = methods;
			return methods;
		}

		static MessageMethod FindMessage(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int parameters = method.GetParameters().Length;
					if (method.Name == name && !method.IsGenericMethodDefinition && parameters <= 1)
						return new MessageMethod { method = method, takesArgument = parameters == 1 };
				}
			return null;
		}

		#endregion
	}
}
