// Stand-in for the Easy Motion UI plugins (Asset Store): EMSimpleMotion plays, rewinds or resets a
// panel's motion by name, EMOpenCloseMotion opens and closes a panel; both keep each motion's state.
using System.Collections.Generic;
using UnityEngine;

public class EMSimpleMotion : MonoBehaviour
{
	public enum Etat { Repos, Jouee, Rembobinee }

	[System.NonSerialized] public readonly Dictionary<string, Etat> etats = new Dictionary<string, Etat>();

	public Etat etat(string motion) { return etats.TryGetValue(motion, out Etat e) ? e : Etat.Repos; }

	public void PlayMotion(string motion) { etats[motion] = Etat.Jouee; }
	public void RewindMotion(string motion) { etats[motion] = Etat.Rembobinee; }
	public void Reset(string motion) { etats[motion] = Etat.Repos; }
}

public class EMOpenCloseMotion : MonoBehaviour
{
	public bool ouvert;

	public void Open() { ouvert = true; }
	public void Close() { ouvert = false; }
}
