// Stand-in for the Unity engine (UnityEngine.dll): object model. Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform with the members the scripts of src/ call, and Unity's
// rules: destroyed objects compare equal to null, inactive objects are skipped unless asked,
// Instantiate clones a hierarchy and remaps the references that point inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. Each GameObject registers itself with Moteur when it is
	/// built, unless it is built while a prefab is loading. Each GameObject keeps its Transform
	/// first in its component list. Changes to active state and parenting, added components,
	/// destruction, cloning and coroutines are all passed to Moteur or Clonage.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		[SerializeField] string m_Name = string.Empty;
		internal bool detruit;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static implicit operator bool(Object o) { return !EstNul(o); }

		static bool EstNul(Object o) { return ReferenceEquals(o, null) || o.detruit; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = EstNul(a), bn = EstNul(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && EstNul(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Moteur.Detruire(o); }

		public static Object Instantiate(Object original) { return Clonage.Cloner(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clonage.Cloner(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clonage.Cloner(original, null, null); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> trouves = new List<Object>();
			foreach (GameObject go in Moteur.TousLesObjets(false))
			{
				// Asking for Object, or any other base type of GameObject, returns only the
				// GameObjects and none of their components; Unity also returns components, and
				// loaded assets, for such a type.
				if (type == typeof(GameObject) || type.IsAssignableFrom(typeof(GameObject))) { trouves.Add(go); continue; }
				foreach (Component c in go.composants)
				{
					if (type.IsInstanceOfType(c)) trouves.Add(c);
				}
			}
			Array tableau = Array.CreateInstance(type, trouves.Count);
			for (int i = 0; i < trouves.Count; i++) tableau.SetValue(trouves[i], i);
			return (Object[])tableau;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] tous = FindObjectsOfType(type);
			return tous.Length > 0 ? tous[0] : null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> composants = new List<Component>();
		internal bool modele; // objet d'un prefab chargé par Resources.Load : hors de la scène
		[SerializeField] bool m_IsActive = true;
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag, in this field and in Component.tag; Unity throws a
		/// UnityException when a tag is set that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			composants.Add(t);
			modele = Moteur.ChargementModele;
			if (!modele) Moteur.AjouterRacine(this);
		}

		public Transform transform { get { return (Transform)composants[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_IsActive; } }

		public bool activeInHierarchy
		{
			get
			{
				if (detruit || !m_IsActive) return false;
				Transform p = transform.parent;
				return p == null ? !modele : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_IsActive == value) return;
			List<Behaviour> avant = Moteur.ComposantsActifs(this);
			m_IsActive = value;
			Moteur.ChangementActivation(this, avant);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			composants.Add(c);
			Moteur.ComposantAjoute(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in composants)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in composants) if (c is T tc) l.Add(tc);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in Descendants(includeInactive))
			{
				foreach (Component c in go.composants) if (c is T tc) return tc;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			foreach (GameObject go in Descendants(includeInactive))
			{
				foreach (Component c in go.composants) if (c is T tc) l.Add(tc);
			}
			return l.ToArray();
		}

		// cet objet puis ses descendants, en profondeur et dans l'ordre ; les inactifs sautés sauf demande
		internal IEnumerable<GameObject> Descendants(bool inactifs)
		{
			if (!inactifs && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform enfant in transform.enfants.ToArray())
			{
				foreach (GameObject go in enfant.gameObject.Descendants(inactifs)) yield return go;
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in composants.ToArray())
			{
				if (c is MonoBehaviour mb) Moteur.Message(mb, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			// A leading slash is trimmed off, so "/A" and "A" are searched the same way. In Unity,
			// a leading slash limits the match to root objects.
			string[] chemin = name.Trim('/').Split('/');
			foreach (GameObject go in Moteur.TousLesObjets(false))
			{
				if (go.name != chemin[0]) continue;
				GameObject courant = go;
				for (int i = 1; i < chemin.Length && courant != null; i++)
				{
					Transform t = courant.transform.Find(chemin[i]);
					courant = t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
				}
				if (courant != null) return courant;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				bool avant = isActiveAndEnabled;
				m_Enabled = value;
				Moteur.ChangementActivation(this, avant);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool eveille, demarre;

		public Coroutine StartCoroutine(IEnumerator routine) { return Moteur.LancerCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> enfants = new List<Transform>();
		Transform m_Parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public int childCount { get { return enfants.Count; } }

		public void SetParent(Transform nouveau) { SetParent(nouveau, true); }

		public void SetParent(Transform nouveau, bool worldPositionStays)
		{
			if (ReferenceEquals(nouveau, m_Parent)) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 echelle = lossyScale;
			List<Behaviour> avant = Moteur.ComposantsActifs(gameObject);
			if (m_Parent != null) m_Parent.enfants.Remove(this);
			else Moteur.RetirerRacine(gameObject);
			m_Parent = nouveau;
			if (nouveau != null) nouveau.enfants.Add(this);
			else if (!gameObject.modele) Moteur.AjouterRacine(gameObject);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 pe = nouveau != null ? nouveau.lossyScale : Vector3.one;
				localScale = new Vector3(Diviser(echelle.x, pe.x), Diviser(echelle.y, pe.y), Diviser(echelle.z, pe.z));
			}
			Moteur.ChangementActivation(gameObject, avant);
		}

		internal void SetParentSansRegle(Transform nouveau)
		{
			m_Parent = nouveau;
			nouveau.enfants.Add(this);
		}

		static float Diviser(float a, float b) { return b == 0 ? a : a / b; }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= enfants.Count) throw new UnityException("Transform child out of bounds: " + name + " has " + enfants.Count + " children, asked for " + index);
			return enfants[index];
		}

		public Transform Find(string n)
		{
			Transform courant = this;
			foreach (string partie in n.Split('/'))
			{
				Transform trouve = null;
				foreach (Transform e in courant.enfants) if (e.name == partie) { trouve = e; break; }
				if (trouve == null) return null;
				courant = trouve;
			}
			return courant;
		}

		public IEnumerator GetEnumerator() { return enfants.ToArray().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			Vector3 e = lossyScale;
			return new Vector3(Diviser(l.x, e.x), Diviser(l.y, e.y), Diviser(l.z, e.z));
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
