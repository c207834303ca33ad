// Stand-in for the Unity engine's player loop: the scene's root objects, Awake / OnEnable / Start /
// Update / OnDisable as Unity calls them, coroutines on a simulated frame clock, Destroy at the end
// of the frame, Application.LoadLevel. The host (example/) builds scene 0 and runs the frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine.StandIn
{
	public static class Moteur
	{
		static readonly List<GameObject> racines = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> aDetruire = new List<Object>();
		static readonly Dictionary<string, Material> materiaux = new Dictionary<string, Material>();
		static int chargement;
		static int niveauDemande = -1;
		internal static bool ChargementModele;

		// pas de temps simulé d'une image
		public const float Pas = 1f / 30f;
		public static TextWriter Journal = Console.Out;
		// construit la scène du niveau demandé (Application.LoadLevel)
		public static Action<int> ConstruireNiveau;
		// couches nommées dans les réglages du projet (LayerMask.NameToLayer)
		public static readonly Dictionary<string, int> Couches = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		static Moteur()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// un matériau du projet, le même objet pour un même nom (scène et prefabs le partagent)
		public static Material Materiau(string nom)
		{
			if (!materiaux.TryGetValue(nom, out Material m))
			{
				m = new Material();
				m.name = nom;
				materiaux[nom] = m;
			}
			return m;
		}

		public static IList<GameObject> Racines { get { return racines.AsReadOnly(); } }

		internal static void AjouterRacine(GameObject go) { if (!racines.Contains(go)) racines.Add(go); }
		internal static void RetirerRacine(GameObject go) { racines.Remove(go); }

		internal static IEnumerable<GameObject> TousLesObjets(bool inactifs)
		{
			foreach (GameObject r in racines.ToArray())
			{
				foreach (GameObject go in r.Descendants(inactifs)) yield return go;
			}
		}

		// Le chargement d'une scène renseigne tous les champs avant d'appeler Awake.
		public static void DebutChargement() { chargement++; }

		public static void FinChargement()
		{
			if (--chargement > 0) return;
			foreach (GameObject r in racines.ToArray()) Eveiller(r);
		}

		// fin du chargement d'un clone : seul ce clone s'éveille
		internal static void FinChargement(GameObject clone)
		{
			if (--chargement == 0 && clone != null && !clone.modele) Eveiller(clone);
		}

		internal static void Eveiller(GameObject racine)
		{
			foreach (GameObject go in racine.Descendants(false))
			{
				foreach (Component c in go.composants.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.eveille)
					{
						mb.eveille = true;
						Appeler(mb, "Awake");
						if (mb.enabled && !mb.detruit) Appeler(mb, "OnEnable");
					}
				}
			}
		}

		internal static void ComposantAjoute(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.gameObject.modele) return;
			scripts.Add(mb);
			if (chargement == 0 && c.gameObject.activeInHierarchy)
			{
				mb.eveille = true;
				Appeler(mb, "Awake");
				if (mb.enabled) Appeler(mb, "OnEnable");
			}
		}

		internal static void Enregistrer(MonoBehaviour mb) { scripts.Add(mb); }

		internal static List<Behaviour> ComposantsActifs(GameObject go)
		{
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject d in go.Descendants(true))
			{
				foreach (Component c in d.composants) if (c is Behaviour b && b.isActiveAndEnabled) l.Add(b);
			}
			return l;
		}

		// appelle Awake, OnEnable et OnDisable là où l'activation a changé
		internal static void ChangementActivation(GameObject go, List<Behaviour> avant)
		{
			if (chargement > 0) return;
			foreach (GameObject d in go.Descendants(true))
			{
				foreach (Component c in d.composants.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					bool etait = avant.Contains(mb), est = mb.isActiveAndEnabled;
					// Awake waits here until the script itself is enabled, where Unity calls it as
					// soon as the object becomes active, even for a disabled script.
					if (est && !mb.eveille && d.activeInHierarchy)
					{
						mb.eveille = true;
						Appeler(mb, "Awake");
					}
					if (etait && !est) Appeler(mb, "OnDisable");
					else if (!etait && est) Appeler(mb, "OnEnable");
				}
			}
		}

		internal static void ChangementActivation(Behaviour b, bool avant)
		{
			if (chargement > 0 || !(b is MonoBehaviour mb)) return;
			bool est = mb.isActiveAndEnabled;
			if (est && !mb.eveille) { mb.eveille = true; Appeler(mb, "Awake"); }
			if (avant && !est) Appeler(mb, "OnDisable");
			else if (!avant && est) Appeler(mb, "OnEnable");
		}

		internal static void Detruire(Object o)
		{
			if (!ReferenceEquals(o, null) && !aDetruire.Contains(o)) aDetruire.Add(o);
		}

		/// <summary>
		/// OnDisable is the last call a destroyed script gets here, where Unity also calls
		/// OnDestroy.
		/// </summary>
		static void DetruireMaintenant(Object o)
		{
			if (o.detruit) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				if (o is Component c && !(c is Transform))
				{
					if (c is Behaviour b && b.isActiveAndEnabled && c is MonoBehaviour) Appeler((MonoBehaviour)c, "OnDisable");
					c.gameObject.composants.Remove(c);
				}
				o.detruit = true;
				return;
			}
			foreach (Behaviour b in ComposantsActifs(go)) if (b is MonoBehaviour mb) Appeler(mb, "OnDisable");
			if (go.transform.parent != null) go.transform.parent.enfants.Remove(go.transform);
			else racines.Remove(go);
			foreach (GameObject d in go.Descendants(true))
			{
				d.detruit = true;
				foreach (Component c in d.composants) c.detruit = true;
			}
		}

		internal static void Message(MonoBehaviour mb, string nom, object valeur)
		{
			MethodInfo m = Methode(mb.GetType(), nom, valeur != null ? 1 : 0) ?? Methode(mb.GetType(), nom, valeur != null ? 0 : 1);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 1 ? new object[] { valeur } : new object[0];
			m.Invoke(mb, args);
		}

		internal static void Appeler(MonoBehaviour mb, string nom)
		{
			MethodInfo m = Methode(mb.GetType(), nom, 0);
			if (m == null) return;
			try
			{
				m.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static readonly Dictionary<string, MethodInfo> cacheMethodes = new Dictionary<string, MethodInfo>();

		static MethodInfo Methode(Type t, string nom, int nbParametres)
		{
			string cle = t.FullName + ":" + nom + ":" + nbParametres;
			if (cacheMethodes.TryGetValue(cle, out MethodInfo m)) return m;
			for (Type ty = t; ty != null && m == null; ty = ty.BaseType)
			{
				foreach (MethodInfo mi in ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == nom && mi.GetParameters().Length == nbParametres) { m = mi; break; }
				}
			}
			cacheMethodes[cle] = m;
			return m;
		}

		// ---- coroutines ----

		class Routine
		{
			public MonoBehaviour proprietaire;
			public Stack<IEnumerator> pile = new Stack<IEnumerator>();
			public object attente;
			public float finAttente;
		}

		internal static Coroutine LancerCoroutine(MonoBehaviour mb, IEnumerator e)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { proprietaire = mb };
			r.pile.Push(e);
			if (Avancer(r)) routines.Add(r);
			return new Coroutine();
		}

		// avance la routine jusqu'à sa prochaine attente ; faux quand elle est finie
		static bool Avancer(Routine r)
		{
			while (r.pile.Count > 0)
			{
				IEnumerator e = r.pile.Peek();
				bool suite;
				try
				{
					suite = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					return false;
				}
				if (!suite) { r.pile.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator sous) { r.pile.Push(sous); continue; }
				r.attente = y;
				if (y is WaitForSeconds w) r.finAttente = Time.time + w.secondes;
				return true;
			}
			return false;
		}

		static bool Prete(Routine r, bool finImage)
		{
			object y = r.attente;
			if (y is WaitForEndOfFrame) return finImage;
			if (finImage) return false;
			if (y is WaitForSeconds) return Time.time >= r.finAttente - 1e-4f;
			if (y is WWW www) return www.isDone;
			return true;
		}

		static void AvancerRoutines(bool finImage)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				MonoBehaviour mb = r.proprietaire;
				if (mb.detruit || !mb.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Prete(r, finImage) && !Avancer(r)) routines.Remove(r);
			}
		}

		// ---- images ----

		public static void Image()
		{
			// Time advances by a fixed step each frame, where Unity uses the real time between
			// frames.
			Time.time += Pas;
			foreach (MonoBehaviour mb in scripts.ToArray())
			{
				if (!mb.demarre && mb.isActiveAndEnabled && !mb.detruit)
				{
					mb.demarre = true;
					Appeler(mb, "Start");
				}
			}
			// Only Start and Update are called each frame; FixedUpdate and LateUpdate, which Unity
			// also calls, never run here.
			foreach (MonoBehaviour mb in scripts.ToArray())
			{
				if (mb.demarre && mb.isActiveAndEnabled && !mb.detruit) Appeler(mb, "Update");
			}
			// A coroutine started during this frame's Update and waiting on null resumes in this
			// same pass, where Unity resumes it on the next frame.
			AvancerRoutines(false);
			AvancerRoutines(true);
			foreach (Object o in aDetruire.ToArray()) DetruireMaintenant(o);
			aDetruire.Clear();
			scripts.RemoveAll(s => s.detruit);
			if (niveauDemande >= 0)
			{
				int n = niveauDemande;
				niveauDemande = -1;
				Vider();
				if (ConstruireNiveau != null) ConstruireNiveau(n);
			}
		}

		// fait tourner les images jusqu'à ce qu'aucune coroutine n'attende plus (borné) ; renvoie le nombre d'images
		public static int JusquAuRepos(int maxImages)
		{
			int n = 0;
			do
			{
				bool reseau = false;
				foreach (Routine r in routines) if (r.attente is WWW w && !w.isDone) reseau = true;
				if (reseau) Thread.Sleep(1);
				Image();
				n++;
			}
			while ((routines.Count > 0 || aDetruire.Count > 0 || niveauDemande >= 0 || scripts.Exists(s => !s.demarre && s.isActiveAndEnabled)) && n < maxImages);
			return n;
		}

		public static void Vider()
		{
			foreach (GameObject r in racines.ToArray()) DetruireMaintenant(r);
			racines.Clear();
			scripts.Clear();
			routines.Clear();
			aDetruire.Clear();
		}

		internal static void DemanderNiveau(int n) { niveauDemande = n; }
	}
}
