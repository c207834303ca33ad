/*
 * Lays out an athletics track around the field from prefab pieces, with sizes in centimetres
 * divided by 100 for scene positions. Start derives the platform size from the field, lanes and
 * margins. construirePiste clears both containers and instantiates one straight or quarter-arc
 * piece per side and lane, plus lines between lanes. It freezes each piece's animation at a time
 * set by the length or radius it spans, then picks the lane-width model inside every piece.
 * majDepuisUI and the changer methods alter sizes and rebuild, and Update rescales the platform
 * and field every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class piste : MonoBehaviour
{
    public GameObject PisteNO;
	public GameObject PisteHAUT;	
	public GameObject PisteNE;

    public GameObject PisteDROITE;

    public GameObject PisteSE;
	public GameObject PisteBAS;
	public GameObject PisteSO;

    public GameObject PisteGAUCHE;

    public GameObject RondBandes;
	public GameObject PisteBandes;
	public GameObject ConteneurPiste;
	public GameObject ConteneurLigne;
	
	/// <summary>
	/// Platform size in cm. Start overwrites it through calculAB, and majDepuisUI or the changer
	/// methods may later set it directly.
	/// </summary>
	public int longueurPF = 5000;
	public int largeurPF = 2500;
	
	/// <summary>
	/// Only compared against in calculAB, which logs an oversize platform but keeps it.
	/// </summary>
	public int longueurPFMax = 5000;
	public int largeurPFMax = 2500;
	
	public GameObject PlateForme;
	public GameObject Terrain;
	
	/// <summary>
	/// Static, so every piste instance and any class reading piste.longueurTerrain share one field
	/// size.
	/// </summary>
	public static int longueurTerrain = 2400;
	public static int largeurTerrain = 1500;
	public int nbCouloirs = 2;
	public int largeurCouloirs = 70;
	public int securiteAutourPiste = 100;
	public int securiteInterieurPiste = 100;
	
	protected int largeurPiste;
	
	protected float positionX;
	protected float positionZ;
	protected float positionZAngle;
	
	protected float rayonPiste;
	protected float positionXRond;

	/// <summary>
	/// Scratch references to the piece just instantiated; each new instance overwrites them.
	/// </summary>
	protected GameObject pistei;
	protected GameObject lignei;

	/// <summary>
	/// Distance from an arc centre to the outer edge of lane 0, the outermost lane, rewritten by
	/// each build. In the case 1 example below it is 1115 + 35 = 1150.
	/// </summary>
	public static int RayonPisteInfo;
	public bool PFLibre;
	public bool QuartOuDemi;
	public int nbCouloirsPrec;
	public int largeurTerrainVraie;

    // Use this for initialization
    void Start ()
	{
		calculAB();
		construirePiste();
	}
    // Update is called once per frame
    void Update ()
	{
		// Runs every frame, so a size change shows even before a rebuild; for example, longueurPF
		// 3080 gives an x scale of 3.08.
		PlateForme.transform.localScale = new Vector3 (longueurPF / 1000.0f, 0.1f, largeurPF / 1000.0f);
		Terrain.transform.localScale = new Vector3 (longueurTerrain / 1000.0f, 0.1f, largeurTerrain / 1000.0f);
	}
	
	void calculAB()
	{
		// Each side gets the inner margin, all lanes and the outer margin. With the defaults this
		// is 2400 + 2 × (100 + 2 × 70 + 100) = 3080 by 1500 + 680 = 2180.
		longueurPF = longueurTerrain + 2 * (securiteInterieurPiste + nbCouloirs * largeurCouloirs + securiteAutourPiste);
		largeurPF = largeurTerrain + 2 * (securiteInterieurPiste + nbCouloirs * largeurCouloirs + securiteAutourPiste);
		
		// Exceeding the maximum only writes a log line; the sizes are kept.
		if(longueurPF > longueurPFMax)
		{
			Debug.Log("Longueur trop grande !!!");
		}
		  
		if(largeurPF > largeurPFMax)
		{
			Debug.Log("Largeur trop grande !!!");
		}
	}
	
	public void construirePiste()
	{
		// Clears the previous pieces first so a rebuild does not stack a second track.
		RazPiste();
		
		largeurPiste = (nbCouloirs * largeurCouloirs);
		
		// Cas 1
		// rien besoin de creer le rond au milieu
		// il suffit d'ecarter les deux courbes
		if(longueurTerrain < (longueurPF - largeurPF))
		{
			for (int i = 0; i < nbCouloirs; i++) 
			{
				// (longueurPF - largeurPF) / 2 -> demi des zones a droite et a gauche
				positionX = ((longueurPF - largeurPF) / 2);
				// Lane centre is half the width minus the outer margin, half a lane, and one lane
				// per index, so lane 0 is outermost. With largeurPF 2500, a 100 cm margin and 70
				// cm lanes, lane 0 lies at 1115 and lane 1 at 1045.
				positionZ = ((largeurPF / 2)-(securiteAutourPiste) - (largeurCouloirs / 2) - (i * largeurCouloirs));
				// The radius equals that same distance because the arc centres sit on z = 0.
				rayonPiste = ((largeurPF / 2)-(securiteAutourPiste) - (largeurCouloirs / 2) - (i * largeurCouloirs));
				if (i == 0) RayonPisteInfo = (int)rayonPiste + largeurCouloirs / 2;
				
				// piste haut
				string nomHaut = "pisteHAUT" + i;
				// The instance is parented to ConteneurPiste so RazPiste and changeCouloirs find
				// it.
				pistei = (GameObject)Instantiate(PisteHAUT, new Vector3(0.0f, 0.0f, positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
                pistei.gameObject.name = nomHaut;
				pistei.transform.parent = ConteneurPiste.transform;	
				// The clip is sampled at a fixed time with speed 0, so the piece stays frozen at a
				// time proportional to the length it spans. Time is length / 300, so the 2500 cm
				// straight of the example samples at about 8.33 s.
				pistei.GetComponent<Animation>()["AnimPiste"].time = ((longueurPF - largeurPF) / 10.0f / 30.0f);
				pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
				pistei.GetComponent<Animation>().Play("AnimPiste");	
				
                // piste bas
				string nomBas = "pisteBAS" + i;
				pistei = (GameObject)Instantiate(PisteBAS, new Vector3(0.0f, 0.0f, -positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomBas;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = ((longueurPF - largeurPF) / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f;  
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste droite
                PisteDROITE.gameObject.SetActive(false);

                // piste gauche
                PisteGAUCHE.gameObject.SetActive(false);               

                // piste NO
                string nomNO = "pisteNO" + i;
				// The four arcs differ only by centre and yaw: NO at 90°, NE at 180°, SE at −90°
				// and SO at 0°, each sampled at radius / 300.
				pistei = (GameObject)Instantiate(PisteNO, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomNO;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");
                
                // piste NE
                string nomNE = "pisteNE" + i;
				pistei = (GameObject)Instantiate(PisteNE, new Vector3(positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,180f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomNE;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste SE
                string nomSE = "pisteSE" + i;
				pistei = (GameObject)Instantiate(PisteSE, new Vector3(positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,-90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomSE;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste SO
                string nomSO = "pisteSO" + i;
				pistei = (GameObject)Instantiate(PisteSO, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomSO;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");
				
				// (longueurPF - largeurPF) / 2 -> demi des zones a droite et a gauche
				positionX = ((longueurPF - largeurPF) / 2);
				positionZ = ((largeurPF / 2)-(securiteAutourPiste) - (i * largeurCouloirs));
				rayonPiste = ((largeurPF / 2)-(securiteAutourPiste)- (i * largeurCouloirs));
					
				// ligne HAUT
				if(i > 0)
				{			
					string nomLignePiste = "ligneHAUT" + i;
					// Straight lines come from PisteBandes and arc lines from RondBandes. Both are
					// parented to ConteneurLigne, which changeCouloirs does not visit.
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0.0f, 0.0f, positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomLignePiste;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = ((longueurPF - largeurPF) / 10.0f / 30.0f);
					lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f;  
					lignei.GetComponent<Animation>().Play("AnimPiste");	
					
					// ligne BAS
					
					string nomLigneBas = "ligneBAS" + i;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0.0f, 0.0f, -positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomLigneBas;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = ((longueurPF - largeurPF) / 10.0f / 30.0f);
					lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

					// ligne NE
					string nomligneNE = "ligneNE" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(positionX/100.0f, 0.0f, 0f), Quaternion.Euler(0f,180f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneNE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");
	                
	                // ligne SE
					string nomligneSE = "ligneSE" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,-90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneSE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne NO
	                string nomligneNO = "ligneNO" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneNO;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne SO
	                string nomligneSO = "ligneSO" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneSO;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");
				}
			}
		}
		// Cas 2 Rond central existe
		// Soit on decale le rond central en faisant translater les deux courbes
		// Soit on fait une zone tampon sur les cotes
		// 		o---------------|
		// 		|               |
		// 		|      o---o    |
		// 		|      |   |    |
		// 		|      |   |    |
		// 		|      |   |    |
		// 		|      o---o    |
		// 		|               |
		// 		|-o--------------
		else
		{
			// Case 2 builds a rounded rectangle. Four quarter arcs are centred at
			// (±longueurTerrain/2, ±positionZAngle), top and bottom straights span the field
			// length, and side straights run between the arcs.
			for (int i = 0; i < nbCouloirs; i++) 
			{					
				// Lane centre along x for the side straights. With the defaults (3080 × 2180,
				// field 2400, 100 cm margins, 70 cm lanes), lane 0 sits at 1540 − 100 − 35 = 1405.
				positionX = ((longueurPF/2)-(securiteAutourPiste) - (largeurCouloirs / 2) - (i * largeurCouloirs));	// la position de ligne parallelle haut et bas
				positionXRond = (longueurTerrain/2);												// position des rond NE SE ...
				positionZ = ((largeurPF/2)-(securiteAutourPiste) - (largeurCouloirs / 2) - (i * largeurCouloirs));
				// Half the height left for the side straights. With the defaults this is (2180 −
				// 680) / 2 = 750 cm, the z of the arc centres.
				positionZAngle = (largeurPF - (longueurPF - longueurTerrain)) / 2;
				// The radius shrinks by one lane per index. The defaults give 340 − 35 − 100 = 205
				// for lane 0, so 1200 + 205 = 1405 and 750 + 205 = 955 meet the straights exactly,
				// and RayonPisteInfo becomes 240.
				rayonPiste = (((longueurPF - longueurTerrain) /2) - (largeurCouloirs / 2) - (securiteAutourPiste) - (i * largeurCouloirs));
				if (i == 0) RayonPisteInfo = (int)rayonPiste + largeurCouloirs / 2;

                // piste haut
                string nomHaut = "pisteHAUT" + i;
				pistei = (GameObject)Instantiate(PisteHAUT, new Vector3(0.0f, 0.0f, positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomHaut;
				pistei.transform.parent = ConteneurPiste.transform;	
                // Top and bottom straights span the field length; 2400 cm samples at 8 s.
                pistei.GetComponent<Animation>()["AnimPiste"].time = (longueurTerrain / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste bas
                string nomBas = "pisteBAS" + i;
				pistei = (GameObject)Instantiate(PisteBAS, new Vector3(0.0f, 0.0f, -positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomBas;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (longueurTerrain / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f;
				pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste droite
                string nomdroite = "pisteDROITE" + i;
				pistei = (GameObject)Instantiate(PisteDROITE, new Vector3(positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomdroite;
				pistei.transform.parent = ConteneurPiste.transform;	
                // The side straight spans largeurPF + longueurTerrain − longueurPF, which is 2 ×
                // positionZAngle up to integer rounding: 1500 cm and 5 s with the defaults.
                pistei.GetComponent<Animation>()["AnimPiste"].time = ((largeurPF + longueurTerrain - longueurPF) / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste gauche
                string nomgauche = "pisteGAUCHE" + i;
				// Both sides use the same 90° yaw; only the sign of x differs.
				pistei = (GameObject)Instantiate(PisteGAUCHE, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomgauche;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = ((largeurPF + longueurTerrain - longueurPF) / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste NO
                string nomNO = "pisteNO" + i;
				// Each arc centre takes the signs of its corner: NO at (−x, +z), NE at (+x, +z),
				// SE at (+x, −z) and SO at (−x, −z). The yaws match case 1.
				pistei = (GameObject)Instantiate(PisteNO, new Vector3(-positionXRond/100.0f, 0.0f, positionZAngle/100.0f), Quaternion.Euler(0f,90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomNO;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");
                
                // piste NE
                string nomNE = "pisteNE" + i;
				pistei = (GameObject)Instantiate(PisteNE, new Vector3(positionXRond/100.0f, 0.0f, positionZAngle/100.0f), Quaternion.Euler(0f,180f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomNE;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste SE
                string nomSE = "pisteSE" + i;
				pistei = (GameObject)Instantiate(PisteSE, new Vector3(positionXRond/100.0f, 0.0f, -positionZAngle/100.0f), Quaternion.Euler(0f,-90f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomSE;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");

                // piste SO
                string nomSO = "pisteSO" + i;
				pistei = (GameObject)Instantiate(PisteSO, new Vector3(-positionXRond/100.0f, 0.0f, -positionZAngle/100.0f), Quaternion.Euler(0f,0f,0f));
				pistei.gameObject.SetActive(true);
				pistei.gameObject.name = nomSO;
				pistei.transform.parent = ConteneurPiste.transform;	
                pistei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
                pistei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
                pistei.GetComponent<Animation>().Play("AnimPiste");
				
				// As in case 1, dropping the half lane gives lane boundaries. For i = 1 with the
				// defaults this is x 1370, z 920 and radius 170, and 750 + 170 = 920 still closes
				// each corner.
				positionX = ((longueurPF/2)-(securiteAutourPiste) - (i * largeurCouloirs));	// la position de ligne parallelle haut et bas
				positionZ = ((largeurPF/2)-(securiteAutourPiste) - (i * largeurCouloirs));
				positionZAngle = (largeurPF - (longueurPF - longueurTerrain)) / 2;
				rayonPiste = (((longueurPF - longueurTerrain) /2) - (securiteAutourPiste) - (i * largeurCouloirs));
				
				// ligne HAUT
				if(i > 0)
				{			
					// ligne placée en haut
					string nomLignePiste = "ligneHAUT" + i;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0.0f, 0.0f, positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomLignePiste;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (longueurTerrain / 10.0f / 30.0f);
					lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f;  
					lignei.GetComponent<Animation>().Play("AnimPiste");	
					
					// ligne en bas
					string nomligneBAS = "ligneBAS" + i;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0.0f, 0.0f, -positionZ/100.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneBAS;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (longueurTerrain / 10.0f / 30.0f);
					lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

					// ligne Droite
					string nomligneDROITE = "ligneDROITE" + i;
					// Unlike case 1, case 2 also draws side lines, with the same span as the side
					// straights.
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneDROITE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = ((largeurPF + longueurTerrain - longueurPF) / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");
	                
	                // ligne gauche
	                string nomligneGAUCHE = "ligneGAUCHE" + i;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(-positionX/100.0f, 0.0f, 0.0f), Quaternion.Euler(0f,90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneGAUCHE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = ((largeurPF + longueurTerrain - longueurPF) / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne NE
	                string nomligneNE = "ligneNE" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(positionXRond/100.0f, 0.0f, positionZAngle/100.0f), Quaternion.Euler(0f,180f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneNE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne SE
	                string nomligneSE = "ligneSE" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(positionXRond/100.0f, 0.0f, -positionZAngle/100.0f), Quaternion.Euler(0f,-90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneSE;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne NO
	                string nomligneNO = "ligneNO" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-positionXRond/100.0f, 0.0f, positionZAngle/100.0f), Quaternion.Euler(0f,90f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneNO;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");

	                // ligne SO
	                string nomligneSO = "ligneSO" + i;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-positionXRond/100.0f, 0.0f, -positionZAngle/100.0f), Quaternion.Euler(0f,0f,0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = nomligneSO;
					lignei.transform.parent = ConteneurLigne.transform;	
					lignei.GetComponent<Animation>()["AnimPiste"].time = (rayonPiste / 10.0f / 30.0f);
	                lignei.GetComponent<Animation>()["AnimPiste"].speed = 0.0f; 
					lignei.GetComponent<Animation>().Play("AnimPiste");
				}
			}
		} 
		// Runs after every build to show the model for the current largeurCouloirs in each new
		// piece.
		changeCouloirs(largeurCouloirs);

	}
	
	// panneau terrain et piste (fin de saisie, bascules) : l'inverse de savePHP.majUIPiste, puis l'arène et la piste refaites comme à l'ouverture d'un projet
	public void majDepuisUI()
	{
		// With this toggle on, the platform fields are not read and longueurPF and largeurPF stay
		// as they are. calculAB is not called here, so the platform is never re-derived from the
		// field.
		PFLibre = GameObject.Find("TogglePFFigee").GetComponent<Toggle>().isOn;
		if (!PFLibre) {
			longueurPF = centimetres("inputlLongueurPF", longueurPF);
			largeurPF = centimetres("inputlLargeurPF", largeurPF);
		}
		longueurTerrain = centimetres("inputlLongueurTerrain", longueurTerrain);
		largeurTerrain = centimetres("inputlLargeurTerrain", largeurTerrain);
		QuartOuDemi = GameObject.Find("Toggle14cercle").GetComponent<Toggle>().isOn;
		int couloirs;
		// With the athletics toggle off the count is 0, so construirePiste builds nothing after
		// clearing. With it on but an unreadable count, the previous value is kept.
		nbCouloirs = GameObject.Find("TogglePisteAthlé").GetComponent<Toggle>().isOn ? (int.TryParse(GameObject.Find("inputNbCouloirs").GetComponent<InputField>().text, out couloirs) ? couloirs : nbCouloirs) : 0;
		// Every toggle is checked in order, so if several are on, the last one wins; if none is
		// on, the width is unchanged.
		foreach (int largeur in new int[] { 70, 80, 90, 100 }) {
			if (GameObject.Find("Toggle" + largeur + "cm").GetComponent<Toggle>().isOn) {
				largeurCouloirs = largeur;
			}
		}
		securiteInterieurPiste = centimetres("inputSecuriteInt", securiteInterieurPiste);
		securiteAutourPiste = centimetres("inputSecuriteExt", securiteAutourPiste);
		Global.bRemplirPiste = GameObject.Find("ToggleRemplissagePiste").GetComponent<Toggle>().isOn;
		// Both palissade rows are rebuilt before the track, the same order as accueil.ouvrirAppli.
		// The bottom row is reached through palissadeHaut.
		palissade palissadeHaut = GameObject.Find("PalissadeHaut").GetComponent<palissade>();
		palissadeHaut.majLigne();
		palissadeHaut.palissadeBas.majLigne();
		construirePiste();
	}

	// un champ du panneau, en mètres, converti en cm ; vide ou illisible, la valeur reste
	private int centimetres(string nomChamp, int valeur)
	{
		float metres;
		// Parses with the current culture's decimal separator, then rounds to the nearest cm, so
		// "24" gives 2400.
		return float.TryParse(GameObject.Find(nomChamp).GetComponent<InputField>().text, out metres) ? Mathf.RoundToInt(metres * 100.0f) : valeur;
	}

	/// <summary>
	/// Sets the platform length longueurPF, not longueurTerrain, and rebuilds at once.
	/// </summary>
	public void changerLongueurTerrain(int longueur)
	{
		longueurPF = longueur;
		construirePiste();
	}

	/// <summary>
	/// largeurTerrainVraie is only stored here; construirePiste does not read it.
	/// </summary>
	public void changerLargeurTerrain(int largeur, int largeurReelle)
	{
		largeurPF = largeur;
		largeurTerrainVraie = largeurReelle;
		construirePiste();
	}

	// longueur minimale (en m, comme "ValueLongueur") pour que les buts brésiliens tiennent entre les angles
	public float checkLongueurMinButBr(int angleType)
	{
		// Returns 0 when neither goal is enabled. Otherwise it tries lengths from 100 cm upward in
		// 50 cm steps and returns the first that fits, in metres plus 2, and plus 0.2 more for
		// angleType 2.
		if (!Global.bButBresilienGauche && !Global.bButBresilienDroite)
		{
			return 0;
		}
		// Any angleType above 0 reserves 4 cases at each end for the corners.
		int dernierAngle = angleType > 0 ? 4 : 0;
		for (int longueurArrondie = 100; ; longueurArrondie += 50)
		{
			// cases de palissade.majLigne : case25 est l'impair >= (nbCases-1)/4, case75 son symétrique
			int nbCases = longueurArrondie * 4 / 100 + 1;
			// Rounded up, then forced odd: for 150 cm, ceil(6/4) = 2 becomes 3.
			int case25 = (int)Mathf.Ceil((nbCases - 1) / 4f);
			if (case25 % 2 == 0)
			{
				case25++;
			}
			int case75 = nbCases - case25 + 1;
			// A goal's half-width in cases is 4 for a 200 cm goal and 2 otherwise.
			int demiGauche = Global.largeurButBresilienGauche == 200 ? 4 : 2;
			int demiDroite = Global.largeurButBresilienDroite == 200 ? 4 : 2;
			// Each enabled goal needs a valid gap between its edge and the first or last usable
			// case; a disabled side always passes.
			bool bGauche = !Global.bButBresilienGauche || intervalleValide(case25 - demiGauche - (1 + dernierAngle));
			bool bDroite = !Global.bButBresilienDroite || intervalleValide(nbCases - dernierAngle - (case75 + demiDroite));
			// Trace with both goals narrow and angleType 0. At 150 and 200 cm the gaps are 0 but
			// the goals touch, since 3 > 5 and 5 > 5 fail. At 250 cm, case25 3 and case75 9 give 7
			// > 5, so 4.5 is returned.
			if (bGauche && bDroite && case75 - demiDroite > case25 + demiGauche)
			{
				return longueurArrondie / 100f + 2f + (angleType == 2 ? 0.2f : 0f);
			}
		}
	}

	// palissade.remplirIntervalles : deux poteaux se touchent ou laissent au moins une grille de 1m
	private bool intervalleValide(int nbCases)
	{
		// Zero means the two posts touch. One to three cases are too short for a 1 m grid, and any
		// negative count is rejected.
		return nbCases == 0 || nbCases >= 4;
	}

	/// <summary>
	/// Only swaps the lane-width models; positions and radii stay as last built.
	/// </summary>
	public void ChoixLargeurCouloir()
	{
		changeCouloirs(largeurCouloirs);
	}
	
	private void RazPiste()
	{
		// Only the children are destroyed; the two containers stay for the next build.
		foreach (Transform tstmp in ConteneurPiste.transform)
		{
			Destroy(tstmp.gameObject);
		}

		foreach (Transform tstmp in ConteneurLigne.transform)
		{
			Destroy(tstmp.gameObject);
		}
	}
	
    private void changeCouloirs(int largeur)
    {
		// Only ConteneurPiste pieces carry width variants; lines are left alone.
		foreach(Transform tstmp in ConteneurPiste.transform)
		{
			string nom = string.Empty;
			string courant = string.Empty;
			
			// Remembers the name of the last active child, then hides every child. That name's
			// prefix decides between the arc model and the straight model.
			foreach(Transform tstmp2 in tstmp)
			{
				if(tstmp2.gameObject.activeSelf)
				{
					nom = tstmp2.gameObject.name;
				}
				tstmp2.gameObject.SetActive(false);
			}
			if(nom.Contains("objet_rond_"))
			{
				courant = "objet_rond_" + largeur + "cm";
			}
			else if(nom.Contains("objet_piste_"))
			{
				courant = "objet_piste_" + largeur + "cm";
			}
			
			// The piece must have a child named for the width, such as objet_rond_90cm.
			// Transform.Find returns null otherwise, and the call throws.
			tstmp.Find(courant).gameObject.SetActive(true);
		}
    }
}
