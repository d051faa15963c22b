// Stand-in for the Unity 4 engine: Instantiate's copy of an object, its children and its components' fields.
// References to objects inside the copied hierarchy are pointed at their copies, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return CloneAsset (original);
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				MonoBehaviour mb = pair.Value as MonoBehaviour;
				if (mb != null) Remap (mb, map);
			}
			// An inactive root object is a prefab template: its copies are live objects.
			if (source.transform.parent == null) copy._active_self = true;
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			// Awake runs once the whole copy exists, as in Unity.
			if (copy.activeInHierarchy) Host.ActivationChanged (copy, new List<Behaviour> ());
			if (go != null) return copy;
			return map[comp];
		}

		static Object CloneAsset (Object original)
		{
			Material m = original as Material;
			if (m != null) return new Material (m);
			Texture2D t = original as Texture2D;
			if (t != null) return t.Copy ();
			return original;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			bool was = source._active_self;
			GameObject copy = new GameObject (parent == null ? source.name + "(Clone)" : source.name);
			copy._active_self = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParentRaw (parent);
			copy.transform.CopyLocal (source.transform);
			foreach (Component c in source.LiveComponents ()) {
				if (c is Transform) continue;
				Component cc = c.CloneInto (copy);
				copy._components.Add (cc);
				map[c] = cc;
				if (cc is MonoBehaviour) Host.ComponentAdded (cc);
			}
			foreach (Transform child in source.transform.Children ()) CopyTree (child.gameObject, copy.transform, map);
			copy._active_self = was;
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields (Type type)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic && !f.IsInitOnly && !f.IsNotSerialized)
						yield return f;
		}

		/// <summary>Copies the fields Unity serializes (the public ones); lists and arrays are copied.</summary>
		internal static void CopySerializedFields (MonoBehaviour from, MonoBehaviour to)
		{
			foreach (FieldInfo f in SerializedFields (from.GetType ())) {
				object v = f.GetValue (from);
				if (v is Array) v = ((Array)v).Clone ();
				else if (v is IList && v.GetType ().IsGenericType && !(v is Object)) v = Activator.CreateInstance (v.GetType (), v);
				f.SetValue (to, v);
			}
		}

		static void Remap (MonoBehaviour mb, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields (mb.GetType ())) {
				object v = f.GetValue (mb);
				Object o = v as Object;
				Object mapped;
				if (o != null && map.TryGetValue (o, out mapped)) f.SetValue (mb, mapped);
				Array a = v as Array;
				if (a != null)
					for (int i = 0; i < a.Length; i++) {
						Object e = a.GetValue (i) as Object;
						if (e != null && map.TryGetValue (e, out mapped)) a.SetValue (mapped, i);
					}
			}
		}
	}
}
