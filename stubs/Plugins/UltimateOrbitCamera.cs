// Stand-in for the Ultimate Orbit Camera plugin (Asset Store): the orbit camera component; the
// scripts set its starting angle and switch it on and off.
using UnityEngine;

public class UltimateOrbitCamera : MonoBehaviour
{
	public float initialAngleX;
}
