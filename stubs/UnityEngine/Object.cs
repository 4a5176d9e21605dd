// Stand-in for Unity's Object, not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastInstanceID;

		int instanceID = ++lastInstanceID;
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return instanceID;
		}

		// Removed at the end of the frame in which t seconds of game time have passed.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				Engine.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			GameObject gameObject = original as GameObject;
			if ((object)gameObject != null)
				return gameObject.Copy(new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));

			Component component = original as Component;
			if ((object)component != null) {
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				component.gameObject.Copy(map);
				return map[component];
			}

			// A null original gets here and fails with a NullReferenceException, unlike Unity,
			// which throws an ArgumentException for a null object to instantiate.
			Object copy = original.CloneForInstantiate();
			copy.instanceID = ++lastInstanceID;
			copy.destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component component in Engine.components)
				if (type.IsInstanceOfType(component) && !component.destroyed && Engine.IsLive(component.gameObject))
					return component;
			return null;
		}

		// Loading a scene removes every object, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		protected internal virtual Object CloneForInstantiate()
		{
			return (Object)MemberwiseClone();
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = IsNull(lhs);
			bool rhsNull = IsNull(rhs);
			if (lhsNull || rhsNull)
				return lhsNull && rhsNull;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null)
				return false;
			return CompareBaseObjects(this, o);
		}

		public override int GetHashCode()
		{
			return instanceID;
		}
	}
}
