using UnityEngine;

//gazon : garde sa couche quand Global.ChangeLayers change celle de ses parents
public class pelouse : MonoBehaviour {
}
