using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour
{
    // Use this for initialization
    void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Public and parameterless, so an inspector UnityEvent like Button onClick can call it.
	/// </summary>
	public void toto()
	{
		Debug.Log("toto");
	}
}
