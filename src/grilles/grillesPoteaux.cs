using UnityEngine;

//repere les grilles et poteaux d'une ligne (grille.setListesGrilles)
public class grillesPoteaux : MonoBehaviour {
}
