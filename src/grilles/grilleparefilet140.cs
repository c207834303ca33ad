using UnityEngine;

//filets pare-ballon au-dessus d'une grille de 3m, maille 140 : un enfant par hauteur (4m a 6m)
public class grilleparefilet140 : MonoBehaviour {
}
