/*
 * Handlers that drive panel transitions by playing or rewinding named motions on this GameObject's
 * EMSimpleMotion. Each handler takes a bool and picks the direction from it, but the mapping
 * differs between handlers: some play on true and rewind on false, others do the reverse.
 * masquerEtape2 resets two motions before playing one of them.
 */
using UnityEngine;

public class notifierAnimPanneaux : MonoBehaviour
{

	public void lancerAnim(bool bEtat){

		// Plays "Motion1-off" on true and rewinds it on false.
		if(!bEtat)
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("Motion1-off");
					}else{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion1-off");
		}


		}

	public void lancerAnimAutres(bool bEtat){

		// Reversed mapping: true rewinds "Motion2-on" and false plays it.
		if(bEtat)
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("Motion2-on");
		}else{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion2-on");
		}


	}

	public void lancerAnimOff(bool bEtat)
	{
		// True plays "Motion-1-off" and false rewinds it; lancerAnimOff2 does the same with
		// "Motion-2-off".
		if(bEtat)
		{
				gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion-1-off");
		}else
		{
				gameObject.GetComponent<EMSimpleMotion>().RewindMotion("Motion-1-off");
		}
	}

	public void masquerEtape2(bool bMasquer)
	{

		// Resets both motions, then plays one of them: false plays "Motion2-retour" and true plays
		// "Motion2-masquer".
		gameObject.GetComponent<EMSimpleMotion>().Reset("Motion2-retour");

		gameObject.GetComponent<EMSimpleMotion>().Reset("Motion2-masquer");

		if(!bMasquer)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion2-retour");
					}else{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion2-masquer");
		}
		}

	public void lancerAnimOff2(bool bEtat)
	{
		if(bEtat)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion-2-off");
		}else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("Motion-2-off");
		}
	}

	public void lancerAnim3(bool bEtat){

		// Same reversed mapping as lancerAnimAutres, applied to "Motion3-on".
		if(bEtat)
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("Motion3-on");
		}else{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion3-on");
		}


	}

	/// <summary>
	/// Each ouvrirPanneau method plays its motion when opening and rewinds it when closing. The
	/// digits in the method name match the motion name, so ouvrirPanneau12 drives "MotionP1-2".
	/// </summary>
	public void ouvrirPanneau11(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP1-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP1-1");
		}

	}

	public void ouvrirPanneau12(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP1-2");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP1-2");
		}
		
	}

	public void ouvrirPanneau13(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP1-3");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP1-3");
		}
		
	}

	public void ouvrirPanneau21(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP2-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP2-1");
		}
		
	}

	public void ouvrirPanneau31(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP3-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP3-1");
		}
		
	}

	public void ouvrirPanneau41(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP4-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP4-1");
		}
		
	}

	public void ouvrirPanneau51(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP5-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP5-1");
		}
		
	}

	public void ouvrirPanneau61(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP6-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP6-1");
		}
		
	}

	public void ouvrirPanneau71(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP7-1");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP7-1");
		}
		
	}

	public void ouvrirPanneau33(bool bOuvrir)
	{
		if(bOuvrir)
		{
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion("MotionP3-3");
		}
		else
		{
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion("MotionP3-3");
		}
		
	}


}
