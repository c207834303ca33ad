using UnityEngine;

//filets pare-ballon d'une grille, maille 45 : un enfant par hauteur (2m a 6m)
public class grilleparefilet45 : MonoBehaviour {
}
