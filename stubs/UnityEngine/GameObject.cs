// Stand-in for Unity's GameObject, not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		// Joins the running scene.
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			ownTransform = (Transform)Attach(new Transform(), true);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public int layer { get; set; }

		// Unity 4: an inactive object and its children get no messages and are not found or hit.
		public bool active
		{
			get { return Engine.IsActive(this); }
			set
			{
				if (activeSelf == value)
					return;
				activeSelf = value;
				if (value)
					Engine.AwakeHierarchy(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Attach((Component)Activator.CreateInstance(typeof(T), true), true);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components) {
				T found = component as T;
				if ((object)found != null)
					return found;
			}
			return null;
		}

		// This object's and its active children's, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (Engine.IsActive(this))
				CollectComponents(this, found);
			return found.ToArray();
		}

		static void CollectComponents<T>(GameObject gameObject, List<T> found) where T : Component
		{
			foreach (Component component in gameObject.components) {
				T t = component as T;
				if ((object)t != null)
					found.Add(t);
			}
			foreach (Transform child in gameObject.transform.children)
				if (child.gameObject.activeSelf)
					CollectComponents(child.gameObject, found);
		}

		/// <summary>
		/// A name containing '/' is compared whole here, whereas Unity reads it as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.objects)
				if (gameObject.name == name && Engine.IsLive(gameObject))
					return gameObject;
			return null;
		}

		/// <summary>
		/// Only a sphere gets a collider here; Unity gives each primitive a matching collider and a
		/// mesh filter.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject gameObject = new GameObject(type.ToString());
			gameObject.AddComponent<Renderer>().material = new Material("");
			if (type == PrimitiveType.Sphere)
				gameObject.AddComponent<SphereCollider>();
			return gameObject;
		}

		internal Component Attach(Component component, bool awake)
		{
			component.owner = this;
			components.Add(component);
			Engine.components.Add(component);
			if (awake)
				Engine.AwakeIfLive(component);
			return component;
		}

		#region Instantiate

		// Copies this object with its children and components into the scene; map gets each original's copy.
		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			List<Component> originals = new List<Component>();
			GameObject root = CopyHierarchy(this, null, map, originals);
			foreach (Component original in originals)
				foreach (FieldInfo field in CopiedFields(original.GetType()))
					field.SetValue(map[original], CopyValue(field.GetValue(original), map));

			root.name = name + "(Clone)";
			root.transform.localPosition = transform.position;
			root.transform.localRotation = transform.rotation;
			Engine.AwakeHierarchy(root);
			return root;
		}

		static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			copy.layer = original.layer;
			copy.hideFlags = original.hideFlags;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if ((object)parent != null)
				copy.transform.Attach(parent);

			foreach (Component component in original.components) {
				if (component is Transform)
					continue;
				map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true), false);
				originals.Add(component);
			}
			foreach (Transform child in original.transform.children)
				CopyHierarchy(child.gameObject, copy.transform, map, originals);
			return copy;
		}

		// Instance fields of the component's own classes (not Object's and Component's bookkeeping), public and private; not [NonSerialized] ones or events.
		static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] fields;
			if (copiedFields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			// Unity's Instantiate copies only serialized fields, so private fields without
			// SerializeField and dictionaries keep their defaults there, while here they are
			// copied.
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
						list.Add(field);
			fields = list.ToArray();
			copiedFields[type] = fields;
			return fields;
		}

		// References into the copied hierarchy go to their copies; arrays, lists and dictionaries are copied.
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;

			Object o = value as Object;
			if ((object)o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}

			Array array = value as Array;
			if (array != null) {
				Array arrayCopy = (Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++)
						arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
				return arrayCopy;
			}

			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList listCopy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					listCopy.Add(CopyValue(item, map));
				return listCopy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in (IDictionary)value)
					dictionaryCopy[CopyValue(entry.Key, map)] = CopyValue(entry.Value, map);
				return dictionaryCopy;
			}
			return value;
		}

		#endregion
	}
}
