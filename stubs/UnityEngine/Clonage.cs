// Stand-in for the Unity engine: Object.Instantiate. The whole hierarchy is cloned with its
// components; serialized fields (public or [SerializeField], not [NonSerialized]) are copied, and
// references to objects inside the original hierarchy point to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	static class Clonage
	{
		internal static Object Cloner(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Any Object that is neither a GameObject nor a Component, such as a Material, comes
			// back as the same instance, where Unity returns a copy.
			if (source == null) return original;
			Dictionary<Object, Object> table = new Dictionary<Object, Object>();
			bool modele = Moteur.ChargementModele;
			Moteur.ChargementModele = false;
			Moteur.DebutChargement();
			GameObject copie = null;
			try
			{
				copie = CopierArbre(source, table);
				copie.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> paire in table)
				{
					if (paire.Key is Component c) CopierChamps(c, (Component)paire.Value, table);
				}
				Transform t = copie.transform;
				t.localScale = source.transform.localScale;
				t.localPosition = position ?? source.transform.localPosition;
				t.localRotation = rotation ?? source.transform.localRotation;
			}
			finally
			{
				Moteur.ChargementModele = modele;
				Moteur.FinChargement(copie);
			}
			if (original is Component oc) return table[oc];
			return copie;
		}

		static GameObject CopierArbre(GameObject src, Dictionary<Object, Object> table)
		{
			GameObject go = new GameObject(src.name);
			table[src] = go;
			go.layer = src.layer;
			go.tag = src.tag;
			if (!src.activeSelf) go.SetActive(false);
			table[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.composants)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.composants.Add(n);
				if (n is MonoBehaviour mb) Moteur.Enregistrer(mb);
				table[c] = n;
			}
			foreach (Transform enfant in src.transform.enfants)
			{
				GameObject e = CopierArbre(enfant.gameObject, table);
				Moteur.RetirerRacine(e);
				e.transform.SetParentSansRegle(go.transform);
			}
			return go;
		}

		static void CopierChamps(Component src, Component dst, Dictionary<Object, Object> table)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialise(f)) continue;
					f.SetValue(dst, Copier(f.GetValue(src), table));
				}
			}
		}

		internal static bool Serialise(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return TypeSerialise(f.FieldType);
		}

		static bool TypeSerialise(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine";
			if (t.IsArray) return t.GetArrayRank() == 1 && TypeSerialise(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return TypeSerialise(t.GetGenericArguments()[0]);
			// Classes and structs of the scripts' own, even ones marked [Serializable], count as
			// unserialized here, so such fields keep their defaults in the clone, where Unity
			// copies them.
			return false;
		}

		static object Copier(object v, Dictionary<Object, Object> table)
		{
			if (v is Object o) return table.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Copier(a.GetValue(i), table), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) c.Add(Copier(e, table));
				return c;
			}
			return v;
		}
	}
}
