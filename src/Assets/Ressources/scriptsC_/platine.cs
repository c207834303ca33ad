using UnityEngine;

//platine au pied d'un poteau : l'enfant 0 est la platine visible
public class platine : MonoBehaviour {

	void Start () {
		masquePlatine(Global.bPlatine);
	}

	public void masquePlatine(bool bAfficher) {
		transform.GetChild(0).gameObject.SetActive(bAfficher);
	}
}
