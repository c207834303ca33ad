/*
 * A grille component controls one panel of a row: its stacked height, its mesh and materials, the
 * heights of the poteau objects beside it, and how it is selected for editing. Objects with niveau
 * 1 hold the real height in taille and show or hide their first two children for heights 2 and 3.
 * Objects with niveau above 1 sit under such a parent and read and forward height through it.
 * Neighbours are found by listing the grillesPoteaux entries under paliFrontonObjet and comparing
 * indice values. At the two ends of a row, the first or last entries of the adjoining palissade or
 * fronton are used instead. OnClick makes the panel Global.grilleSelec and sets the UI toggles
 * while bEmpecherNotificationToggle is raised, so any changeHauteur or changeMesh call made during
 * that sync does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class grille : MonoBehaviour {
    /// <summary>
    /// 1 for the base panel; values above 1 mark a stacked child whose height is read from and
    /// written to the parent grille, and whose level is compared with the new height in
    /// changeHauteur.
    /// </summary>
    public int niveau = 1;
    /// <summary>
    /// Current height in levels as set by changeHauteur; 1, 2 and 3 show 0, 1 or 2 stacked
    /// children, and any other value hides both like 1.
    /// </summary>
    public int taille = 1;
    /// <summary>
    /// Raised whenever height or material is chosen for this panel alone: a non-global
    /// changeHauteur, a changeHauteur on a stacked child, or changeMesh with an explicit matiere.
    /// </summary>
    public bool bPersonnalisee;
    /// <summary>
    /// Material index 0 to 3 used both as the nouvelleMesh slot and by changeMateriau; majUIGrille
    /// maps 0, 1 and 2 to the Acier, Bois and Plastique toggles and anything else to Inox.
    /// </summary>
    public int perso;
    public bool bPareFiletSet;

    public Color couleur;

    /// <summary>
    /// 0, 1 or 2 pick the 1m, 1m55 or 2m mesh set in creerMeshes; any other value leaves
    /// nouvelleMesh empty.
    /// </summary>
    public int largeurGrille;
    public Mesh meshAcier1m;
    public Mesh meshAcier1m55;
    public Mesh meshAcier2m;
    public Mesh meshBois1m;
    public Mesh meshBois1m55;
    public Mesh meshBois2m;
    public Mesh meshPlastique1m;
    public Mesh meshPlastique1m55;
    public Mesh meshPlastique2m;
    public Material textureBois;
    public Material texturePlastique;
    public Material textureCacheVis;

    /// <summary>
    /// Four mesh slots indexed by perso; slot 3 holds the same steel mesh as slot 0, and only the
    /// material set by changeMateriau tells them apart.
    /// </summary>
    private Mesh[] nouvelleMesh = new Mesh[4];

    /// <summary>
    /// While true, changeHauteur and changeMesh return at once; OnClick raises it around the UI
    /// toggle sync.
    /// </summary>
    public bool bEmpecherNotificationToggle;

    public bool bButBresilien;
    public bool bPortail;
    public GameObject grille2m;
    public GameObject grille3m;
    /// <summary>
    /// Position of this entry in its row, compared with every listed neighbour's indice; a stacked
    /// child copies it from its parent and a portail takes it from the accessoires indicePos.
    /// </summary>
    public int indice = -1;
    public bool bCompter = true;
    public bool bAngle;
    public bool bAngleRond;
    public int palissadeFronton;
    /// <summary>
    /// Parallel to listeGrilles: entry i holds the indice of the Transform at listeGrilles[i]; both
    /// are rebuilt by setListesGrilles before every neighbour search.
    /// </summary>
    public int[] listeIndices = new int[1];
    public Transform[] listeGrilles = new Transform[1];
    public GameObject paliFrontonObjet;
    /// <summary>
    /// For an angle panel kept outside the palissade, -1 selects the defaults of side 2 (for sides
    /// 0 and 1) or side 0 (for sides 2 and 3), and any other value selects side 3 or side 1.
    /// </summary>
    public int iDernierPremier;

    public Material matInox;
    public Material matAcier;

    /// <summary>
    /// A combined panel ignores changeHauteur and changeMesh, gets a default height of 2 in
    /// initGrille and greys out PanelE31-1 in OnClick.
    /// </summary>
    public bool bCombineBresilien;

    /// <summary>
    /// Takes side and position from the parent (stacked child) or from the accessoires hierarchy
    /// (portail), then prepares meshes; these must be set before changeHauteur or changeMesh run.
    /// </summary>
    void Start() {
        bPareFiletSet = Global.bPareFilet;
        // The parent's values are copied as they stand at this moment, so a stacked child uses the
        // same row and position as its base panel.
        if (niveau > 1)
        {
            Transform parent = transform.parent;
            grille grprincipale = parent.GetComponent<grille>();
            palissadeFronton = grprincipale.palissadeFronton;
            indice = grprincipale.indice;
        }
        // A portail sits three levels below its palissade; a great-grandparent name containing
        // "Haut" selects side 0, and anything else selects side 1.
        if (bPortail)
        {
            indice = (gameObject.transform.parent.parent).GetComponent<accessoires>().indicePos;
            if (gameObject.transform.parent.parent.parent.name.Contains("Haut"))
            {
                palissadeFronton = 0;
                paliFrontonObjet = GameObject.Find("PalissadeHaut");
            }
            else
            {
                palissadeFronton = 1;
                paliFrontonObjet = GameObject.Find("palissadeBas");
            }
        }
        // Round angles skip mesh setup, and changeMesh and changeMateriau never touch them either.
        if (!bAngleRond){
            creerMeshes();
        }
        
    }

    /// <summary>
    /// Works out the default frame height for this panel's side and applies the larger of that
    /// default and hauteurForcee; for example, a side default of 2 with hauteurForcee 3 gives
    /// changeHauteur(3, true).
    /// </summary>
    public void initGrille(bool bChangeHauteur, int hauteurForcee)
    {
        int hauteurDefaut = Global.hauteurCadresDefaut0;
        // The value 2 survives only when palissadeFronton is 0 without the angle override; sides 1
        // to 3 replace it below.
        if (bCombineBresilien)
        {
            hauteurDefaut = 2;
        }

        // Also stores paliFrontonObjet, which setListesGrilles later needs to find neighbours, so
        // this must run before any height change on a base panel.
        if (palissadeFronton == 0)
        {
            paliFrontonObjet = GameObject.Find("PalissadeHaut");
            // An angle panel that is not counted inside the palissade takes the default of the
            // side it turns onto, chosen by iDernierPremier.
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurDefaut = Global.hauteurCadresDefaut2;
                }
                else
                {
                    hauteurDefaut = Global.hauteurCadresDefaut3;
                }
            }
        }
        else if (palissadeFronton == 1)
        {
            paliFrontonObjet = GameObject.Find("palissadeBas");
            hauteurDefaut = Global.hauteurCadresDefaut1;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurDefaut = Global.hauteurCadresDefaut2;
                }
                else
                {
                    hauteurDefaut = Global.hauteurCadresDefaut3;
                }
            }
        }
        else if (palissadeFronton == 2)
        {
            paliFrontonObjet = GameObject.Find("FrontonGauche");
            hauteurDefaut = Global.hauteurCadresDefaut2;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurDefaut = Global.hauteurCadresDefaut0;
                }
                else
                {
                    hauteurDefaut = Global.hauteurCadresDefaut1;
                }
            }
        }
        else if (palissadeFronton == 3)
        {
            paliFrontonObjet = GameObject.Find("FrontonDroite");
            hauteurDefaut = Global.hauteurCadresDefaut3;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurDefaut = Global.hauteurCadresDefaut0;
                }
                else
                {
                    hauteurDefaut = Global.hauteurCadresDefaut1;
                }
            }
        }
        // Only base panels apply the height; bGlobal true leaves bPersonnalisee unchanged.
        if (bChangeHauteur && niveau == 1)
        {
            changeHauteur(Mathf.Max(hauteurDefaut, hauteurForcee), true);
        }
        
    }

    /// <summary>
    /// Fills nouvelleMesh from largeurGrille; changeMesh calls it again whenever the chosen slot is
    /// still null.
    /// </summary>
    private void creerMeshes()
    {
        if (largeurGrille == 0)
        {
            nouvelleMesh[0] = meshAcier1m;
            nouvelleMesh[1] = meshBois1m;
            nouvelleMesh[2] = meshPlastique1m;
            nouvelleMesh[3] = meshAcier1m;
        }
        else if (largeurGrille == 1)
        {
            nouvelleMesh[0] = meshAcier1m55;
            nouvelleMesh[1] = meshBois1m55;
            nouvelleMesh[2] = meshPlastique1m55;
            nouvelleMesh[3] = meshAcier1m55;
        }
        else if (largeurGrille == 2)
        {
            nouvelleMesh[0] = meshAcier2m;
            nouvelleMesh[1] = meshBois2m;
            nouvelleMesh[2] = meshPlastique2m;
            nouvelleMesh[3] = meshAcier2m;
        }
    }

    private void changeCouleur(Color coul) {
        // White is treated as "no colour" and replaced with Global.tabCouleur[2].
        if (coul == Color.white) {
            couleur = Global.tabCouleur[2];
        } else {
            couleur = coul;
        }
        // Setting color on sharedMaterial changes the material asset itself, so every renderer
        // sharing it changes too.
        GetComponent<Renderer>().sharedMaterial.color = couleur;
    }

    /// <summary>
    /// Sets the panel height; a stacked child forwards the value to its base panel, and a base
    /// panel shows its upper levels and then resizes the poteau on both sides.
    /// </summary>
    public void changeHauteur(int hauteur, bool bGlobal) {
        // Portail and combined panels keep their height, and calls during the OnClick toggle sync
        // are dropped.
        if (!bEmpecherNotificationToggle && !bPortail && !bCombineBresilien) {
            taille = hauteur;
            if (niveau > 1) {
                Transform parent = transform.parent;
                grille grprincipale = parent.GetComponent<grille>();
                // The base panel does the real work, including the poteau update, through the
                // level-1 branch.
                grprincipale.changeHauteur(hauteur, bGlobal);
                bPersonnalisee = true;
                // When this child's own level is above the new height, for example niveau 3 with
                // height 2, it is about to be hidden, so selection, highlight and UI move to the
                // base panel.
                if (niveau > hauteur) {
                    if (Global.grilleSelec != null && Global.grilleSelec != this) {
                        Global.grilleSelec.activerGrille(false);
                    }
                    activerGrille(false);
                    grprincipale.activerGrille(true);
                    Global.grilleSelec = grprincipale;
                    grprincipale.majUIGrille(grprincipale.perso, hauteur);
                }
            } else {
                // Child 0 is the second level and child 1 the third; height 3 shows both, height 2
                // only child 0, and any other value shows none.
                switch (hauteur) {
                    case 1:
                        gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        // A global change (bGlobal true) leaves the personalised flag as it was.
                        if (!bGlobal) {
                            bPersonnalisee = true;
                        }
                        if (bButBresilien) {
                        }
                        break;
                    case 2:
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        if (!bGlobal) {
                            bPersonnalisee = true;
                        }
                        if (bButBresilien) {
                        }
                        break;
                    case 3:
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.GetChild(1).gameObject.SetActive(true);
                        if (!bGlobal) {
                            bPersonnalisee = true;
                        }
                        if (bButBresilien) {
                        }
                        break;
                    default:
                        gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        if (!bGlobal) {
                            bPersonnalisee = true;
                        }
                        if (bButBresilien) {
                        }
                        break;
                }

                if (!bPortail && !bCombineBresilien)
                {
                    // Runs after the children are toggled so neighbouring poteau heights use the
                    // new taille.
                    changeHauteurPoteauxAutour();
                }
            }
        }
    }

    /// <summary>
    /// A stacked child reports its base panel's height, so callers always get the height of the
    /// whole stack.
    /// </summary>
    public int getHauteur()
    {
        if (niveau > 1) { 
            // si cette grille est une grille2 ou grille3
            Transform parent = transform.parent;
            return parent.GetComponent<grille>().taille;
        } else {
            return taille;
        }
    }

    /// <summary>
    /// Resizes the poteau before this panel (sens -1/-2) and after it (sens 1/2) to the taller of
    /// the two panels it stands between. When the row runs out on a side, the adjoining palissade
    /// or fronton supplies its end poteau or end panel. A poteau with bPareBallon is left
    /// unchanged, and one with bVolley goes through changeHauteurVolley.
    /// </summary>
    private void changeHauteurPoteauxAutour()
    {
        // The lists must be fresh, because GetNextPrevious only searches listeIndices and
        // listeGrilles.
        setListesGrilles();
        // Nearest odd-indexed entry before this one; it is null when that entry's parent name
        // contains "Angle".
        Transform t = GetNextPrevious(-1);
        if (t != null)
        {
            if (t.GetComponentInChildren<poteau>() != null)
            {
                // Nearest panel on the far side of that poteau.
                Transform t2 = GetNextPrevious(-2);
                if (t2 != null){
                    if(t2.GetComponentInChildren<grille>() != null) {
                        //prendre les hauteurs des cadres
                        int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                        int gh2 = getHauteur();
                        // For example, a neighbour of height 2 and this panel at 3 give the poteau
                        // height 3.
                        int s = Mathf.Max(gh1, gh2);
                        if (!t.GetComponentInChildren<poteau>().bPareBallon)
                        {
                            if (!t.GetComponentInChildren<poteau>().bVolley)
                            {
                                t.GetComponentInChildren<poteau>().changeHauteur(s);
                            }
                            else
                            {
                                t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                            }
                        }
                    }
                }
                else
                {
                    // recup poteaux angle
                    GameObject g;
                    // A poteau exists but no panel lies beyond it, so the end panel of the
                    // adjoining side is used: FrontonGauche for sides 0 and 1 and PalissadeHaut
                    // for sides 2 and 3. Sides 0 and 2 pass a positive sens and sides 1 and 3 a
                    // negative one.
                    switch (palissadeFronton)
                    {
                        case 0:
                            g = GameObject.Find("FrontonGauche");
                            t2 = GetFirstLastAutreBord(g, 2);
                            break;
                        case 1:
                            g = GameObject.Find("FrontonGauche");
                            t2 = GetFirstLastAutreBord(g, -2);
                            break;
                        case 2:
                            g = GameObject.Find("PalissadeHaut");
                            t2 = GetFirstLastAutreBord(g, 2);
                            break;
                        case 3:
                            g = GameObject.Find("PalissadeHaut");
                            t2 = GetFirstLastAutreBord(g, -2);
                            break;
                        default:
                            break;
                    }
                    if (t2 != null)
                    {
                        if (t2.GetComponentInChildren<grille>() != null)
                        {
                            int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                            int gh2 = getHauteur();
                            int s = Mathf.Max(gh1, gh2);
                            if (!t.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!t.GetComponentInChildren<poteau>().bVolley)
                                {
                                    t.GetComponentInChildren<poteau>().changeHauteur(s);
                                }
                                else
                                {
                                    t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // No poteau before this panel in its own row, so both the poteau and the panel are
            // taken from the end of the adjoining side, with the same side and sign choice as
            // above; any other palissadeFronton leaves t null and nothing changes.
            Transform t2 = null;
            GameObject autreBord;
            switch (palissadeFronton)
            {
                case 0:
                    autreBord = GameObject.Find("FrontonGauche");
                    t = GetFirstLastAutreBord(autreBord, 1);
                    t2 = GetFirstLastAutreBord(autreBord, 2);
                    break;
                case 1:
                    autreBord = GameObject.Find("FrontonGauche");
                    t = GetFirstLastAutreBord(autreBord, -1);
                    t2 = GetFirstLastAutreBord(autreBord, -2);
                    break;
                case 2:
                    autreBord = GameObject.Find("PalissadeHaut");
                    t = GetFirstLastAutreBord(autreBord, 1);
                    t2 = GetFirstLastAutreBord(autreBord, 2);
                    break;
                case 3:
                    autreBord = GameObject.Find("PalissadeHaut");
                    t = GetFirstLastAutreBord(autreBord, -1);
                    t2 = GetFirstLastAutreBord(autreBord, -2);

                    break;
                default:
                    break;
            }
            if (t != null)
            {
                if (t.GetComponentInChildren<poteau>() != null)
                {
                    if (t2 != null)
                    {
                        if(t2.GetComponentInChildren<grille>() != null) {
                                int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                                int gh2 = getHauteur();
                                int s = Mathf.Max(gh1, gh2);
                                if (!t.GetComponentInChildren<poteau>().bPareBallon)
                                {
                                    if (!t.GetComponentInChildren<poteau>().bVolley)
                                    {
                                        t.GetComponentInChildren<poteau>().changeHauteur(s);
                                    }
                                    else
                                    {
                                        t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                                    }
                                }
                        }
                    }
                }
            }
        }

        // Same procedure for the following side; here the end-of-row fallbacks are FrontonDroite
        // for sides 0 and 1 and palissadeBas for sides 2 and 3.
        t = GetNextPrevious(1);
        if (t != null)
        {
            if (t.GetComponentInChildren<poteau>() != null)
            {
                Transform t2 = GetNextPrevious(2);
                if (t2 != null)
                {
                    // On this side the first child is also checked for a grille before its height
                    // is read.
                    if (t2.GetComponentInChildren<grille>() != null && t2.GetChild(0).GetComponent<grille>() != null) {
                        int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                        int gh2 = getHauteur();
                        int s = Mathf.Max(gh1, gh2);
                        if (!t.GetComponentInChildren<poteau>().bPareBallon)
                        {
                            if (!t.GetComponentInChildren<poteau>().bVolley)
                            {
                                t.GetComponentInChildren<poteau>().changeHauteur(s);
                            }
                            else
                            {
                                t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                            }
                        }
                    }
                }
                else
                {
                    // recup poteaux angle
                    GameObject g;
                    switch (palissadeFronton)
                    {
                        case 0:
                            g = GameObject.Find("FrontonDroite");
                            t2 = GetFirstLastAutreBord(g, 2);
                            break;
                        case 1:
                            g = GameObject.Find("FrontonDroite");
                            t2 = GetFirstLastAutreBord(g, -2);
                            break;
                        case 2:
                            g = GameObject.Find("palissadeBas");
                            t2 = GetFirstLastAutreBord(g, 2);
                            break;
                        case 3:
                            g = GameObject.Find("palissadeBas");
                            t2 = GetFirstLastAutreBord(g, -2);
                            break;
                        default:
                            break;
                    }
                    if (t2 != null)
                    {
                        if (t2.GetComponentInChildren<grille>() != null)
                        {
                                int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                                int gh2 = getHauteur();
                            int s = Mathf.Max(gh1, gh2);
                            if (!t.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!t.GetComponentInChildren<poteau>().bVolley)
                                {
                                    t.GetComponentInChildren<poteau>().changeHauteur(s);
                                }
                                else
                                {
                                    t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Transform t2 = null;
            GameObject autreBord;
            switch (palissadeFronton)
            {
                case 0:
                    autreBord = GameObject.Find("FrontonDroite");
                    t = GetFirstLastAutreBord(autreBord, 1);
                    t2 = GetFirstLastAutreBord(autreBord, 2);
                    break;
                case 1:
                    autreBord = GameObject.Find("FrontonDroite");
                    t = GetFirstLastAutreBord(autreBord, -1);
                    t2 = GetFirstLastAutreBord(autreBord, -2);
                    break;
                case 2:
                    autreBord = GameObject.Find("palissadeBas");
                    t = GetFirstLastAutreBord(autreBord, 1);
                    t2 = GetFirstLastAutreBord(autreBord, 2);
                    break;
                case 3:
                    autreBord = GameObject.Find("palissadeBas");
                    t = GetFirstLastAutreBord(autreBord, -1);
                    t2 = GetFirstLastAutreBord(autreBord, -2);
                    break;
                default:
                    break;
            }
            if (t != null)
            {
                if (t.GetComponentInChildren<poteau>() != null)
                {
                    if (t2 != null)
                    {
                        if (t2.GetComponentInChildren<grille>() != null)
                        {
                                int gh1 = t2.GetChild(0).GetComponent<grille>().getHauteur();
                                int gh2 = getHauteur();
                                int s = Mathf.Max(gh1, gh2);
                                if (!t.GetComponentInChildren<poteau>().bPareBallon)
                                {
                                    if (!t.GetComponentInChildren<poteau>().bVolley)
                                    {
                                        t.GetComponentInChildren<poteau>().changeHauteur(s);
                                    }
                                    else
                                    {
                                        t.GetComponentInChildren<poteau>().changeHauteurVolley(s);
                                    }
                                }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds listeIndices and listeGrilles from every grillesPoteaux under paliFrontonObjet;
    /// GetComponentsInChildren without includeInactive skips inactive objects.
    /// </summary>
    private void setListesGrilles()
    {
        Transform tra = paliFrontonObjet.transform;
        grillesPoteaux[] tableauGrillesPoteaux = tra.GetComponentsInChildren<grillesPoteaux>();
        int i = 0;
        foreach (grillesPoteaux g in tableauGrillesPoteaux)
        {
            // Sizing happens on the first entry, so with no entries the loop body never runs and
            // both arrays keep their previous contents.
            if (i == 0)
            {
                System.Array.Resize(ref listeIndices, tableauGrillesPoteaux.Length);
                System.Array.Resize(ref listeGrilles, tableauGrillesPoteaux.Length);
                
                System.Array.Clear(listeIndices, 0, tableauGrillesPoteaux.Length);
                System.Array.Clear(listeGrilles, 0, tableauGrillesPoteaux.Length);
                
            }
            // An entry with neither a grille nor a poteau keeps the cleared indice 0.
            if (g.GetComponent<grille>() != null)
            {
                listeIndices[i] = g.GetComponent<grille>().indice; 
            }                      
            else if (g.GetComponent<poteau>() != null)
            {
                listeIndices[i] = g.GetComponent<poteau>().indice;
            }
            listeGrilles[i] = g.transform;
            i++;
        }
    }
    
    /// <summary>
    /// Returns the nearest listed entry around indice for sens 1 (next odd), 2 (next even), -1
    /// (previous odd, skipping entries whose parent name contains "Angle") or -2 (previous even, or
    /// previous odd whose parent name contains "Angle"). For example, with indice 4 and entries 1,
    /// 2, 3, 5, 6, sens -1 gives 3, -2 gives 2, 1 gives 5 and 2 gives 6. Any other sens, or no
    /// match, gives null. With equal indices the entry listed first wins.
    /// </summary>
    private Transform GetNextPrevious(int sens)
    {

        int plus1 = -1;
        int minus1 = -1;
        
        int plus2 = -1;
        int minus2 = -1;

        // The entry for this panel has indice equal to its own and is never a candidate, because
        // every test is strictly above or below it.
        for (int i = 0; i < listeIndices.Length; i++)
        {   //    + si sens = 1 (for devant)
            if (sens > 0)
            {
                if (listeIndices[i] > indice)
                {
                    // && binds tighter than ||, so this reads: odd entries for sens 1, even
                    // entries for sens 2.
                    if (sens == 1 && listeIndices[i] % 2 != 0 || sens == 2 && listeIndices[i] % 2 == 0)
                    {
                        if (sens == 1)
                        { //     X I X1
                            // Only entries above indice reach here, so the second test never
                            // holds, and the smallest index above indice is kept.
                            if (plus1 == -1)
                            {
                                plus1 = i;
                            }
                            else if (listeIndices[plus1] < indice && listeIndices[i] > indice)
                            {
                                plus1 = i;
                            }
                            else if (listeIndices[plus1] > listeIndices[i])
                            {
                                plus1 = i;
                            }
                        }
                        else
                        { //             X I X1
                            if (plus2 == -1)
                            {
                                plus2 = i;
                            }
                            else if (listeIndices[plus2] < indice)
                            {
                                plus2 = i;
                            }
                            else if (listeIndices[plus2] > listeIndices[i])
                            {
                                plus2 = i;
                            }
                        }
                    }
                }
            }
            else
            {   //   - si sens = -1 (for derriere) si sens = -2 (combinaison 2 fois)
                if (listeIndices[i] < indice)
                {
                    // For -1, odd entries; for -2, even entries plus odd entries whose parent name
                    // contains "Angle".
                    if (sens == -1 && listeIndices[i] % 2 != 0 || sens == -2 && listeIndices[i] % 2 == 0 || sens == -2 && listeIndices[i] % 2 != 0 && listeGrilles[i].parent.name.Contains("Angle"))
                    {
                        // For sens -1 this keeps the largest index below indice among odd entries
                        // whose parent name has no "Angle"; minus1 is never set for sens -2.
                        if (minus1 != -1) 
                        {
                            if (sens == -1 && listeIndices[minus1] < listeIndices[i])
                            {
                                if (!listeGrilles[i].parent.name.Contains("Angle"))
                                {
                                    //     X1 X I              /                 X2 X1 X I
                                    //                                           X2 
                                    minus1 = i;
                                }
                            }
                            else if (sens == -2 && minus2 == -1)
                            { //          X2 X1 X I
                                minus2 = i;
                            }
                            else if (sens == -2 && listeIndices[minus2] < listeIndices[i])
                            { //          X2 X1 X I
                                minus2 = i;
                            }
                        }
                        else if (sens == -1 && listeIndices[i] < indice && !listeGrilles[i].parent.name.Contains("Angle"))
                        { //   X1 X I
                            minus1 = i;
                        }

                        // For sens -2 this keeps the largest qualifying index below indice.
                        if (minus2 == -1)
                        {
                            if (sens == -2 && listeIndices[i] < indice)
                            {
                                minus2 = i;
                            }
                        }
                        else if (sens == -2 && listeIndices[minus2] < listeIndices[i])
                        {
                            minus2 = i;
                        }
                    }
                }
            }
        }
        // A following poteau inside an "Angle" parent yields null, which makes
        // changeHauteurPoteauxAutour fall back to the adjoining side.
        if (sens == 1)
        {
            if (plus1 != -1 && plus1 < listeIndices.Length && plus1 >= 0) {

                if (!listeGrilles[plus1].parent.name.Contains("Angle"))
                {

                    return listeGrilles[plus1];
                }
                else
                {
                    return null;
                }
            }
        }
        else if (sens == 2)
        {
            // Unlike sens 1 and -1, an even entry is returned even when its parent name contains
            // "Angle".
            if (plus2 == -1)
            {
                return null;
            }
            else if (plus2 != -1 && plus2 < listeIndices.Length && plus2 >= 0)
            {
                return listeGrilles[plus2];
            }
        }
        else if (sens == -1)//                                                                   X1 X I
        {
            if (minus1 != -1 && minus1 < listeIndices.Length && minus1 >= 0) {
                if (!listeGrilles[minus1].parent.name.Contains("Angle")) {

                    return listeGrilles[minus1];
                } else {
                    return null;
                }
            }
        }
        else if (sens == -2)
        {
            if (minus2 == -1) {
                return null;

            } else if (minus2 != -1 && minus2 < listeIndices.Length && minus2 >= 0) {//  X2 X1 X I
                return listeGrilles[minus2];
            }
        }
        else
        {
            // Values other than ±1 and ±2 end here; every branch that finds nothing also reaches
            // the final null.
            return null;
        }
        return null;
    }

    /// <summary>
    /// Asks a palissade or fronton for its first or last poteau (sens ±1) or panel (sens ±2) and
    /// passes sens on unchanged. Any other sens, or an object with neither component, gives null.
    /// The object must exist, because the GameObject.Find result is used without a check.
    /// </summary>
    private Transform GetFirstLastAutreBord(GameObject paliFrontonChercher, int sens)
    {
        if (paliFrontonChercher.GetComponent<palissade>() != null)
        {
            switch (sens)
            {
                case -1:
                case 1:
                    return paliFrontonChercher.GetComponent<palissade>().getFirstLastPoteau(sens);

                case -2:
                case 2:
                    return paliFrontonChercher.GetComponent<palissade>().getFirstLastGrille(sens);

                default:
                    break;
            }
            return null;
        }
        else if (paliFrontonChercher.GetComponent<fronton>() != null)
        {
            switch (sens)
            {
                case -1:
                case 1:
                    return paliFrontonChercher.GetComponent<fronton>().getFirstLastPoteau(sens);

                case -2:
                case 2:
                    return paliFrontonChercher.GetComponent<fronton>().getFirstLastGrille(sens);
            }
        }
        return null;
    }

    /// <summary>
    /// Applies a material choice to the mesh and renderer. matiere -1 comes from the palissade and
    /// uses Global.typeGrille; it also updates the two stacked children, except on a portail. Any
    /// other matiere comes from a toggle and marks the panel personalised. perso must be 0 to 3 to
    /// index nouvelleMesh.
    /// </summary>
    public void changeMesh(int matiere)
    {
        // Round angles, combined panels and calls during the OnClick UI sync change nothing.
        if (!bAngleRond && !bCombineBresilien && !bEmpecherNotificationToggle)
        {
            if (matiere != -1)
            {// ---> appel du toggle
                perso = matiere;
                bPersonnalisee = true;
            }
            else
            {//----> appel de la palissade
                // The global type is applied whether or not bPersonnalisee is set.
                perso = Global.typeGrille;
            }
            // Covers a call made before Start has filled the slots.
            if (nouvelleMesh[perso] == null)
            {
                creerMeshes();
            }
            if (matiere != -1)
            {
                gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                changeMateriau(perso);
            }
            else if (matiere == -1 && !bPortail)
            {
                gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                changeMateriau(perso);
                // Children 0 and 1 are the upper levels; each one carrying a grille gets the same
                // mesh and material.
                for (int i = 0; i < 2; i++)
                {
                    grille autreGrille = gameObject.transform.GetChild(i).GetComponent<grille>();
                    if (autreGrille != null)
                    {
                        autreGrille.gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                        autreGrille.changeMateriau(perso);
                    }
                }
            }
            else if (matiere == -1 && bPortail)
            {
                gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                changeMateriau(perso);
            }
        }

    }

    public void lancerChangeMateriau(int materiau)
    {
        changeMateriau(materiau);
    }

    /// <summary>
    /// Writes perso and fills renderer slot 0 (matAcier, or matInox for 3) and slot 2 (textureBois,
    /// texturePlastique or textureCacheVis). The renderer needs at least three material slots.
    /// Values outside 0 to 3 only change perso.
    /// </summary>
    private void changeMateriau(int materiau)
    {
        perso = materiau;
        // Bois and plastique skip round angles and combined panels; acier and inox skip only round
        // angles.
        if (materiau == 1 || materiau == 2)
        {
            if (!bAngleRond && !bCombineBresilien)
            {
                Material mBoisPlastique = textureBois;
                // The sharedMaterials getter returns a copy of the array, so the edits take effect
                // only once it is assigned back.
                Material[] mesmat = GetComponent<Renderer>().sharedMaterials;

                if (materiau == 2)
                {
                    mBoisPlastique = texturePlastique;
                }

                mesmat[2] = mBoisPlastique;
                mesmat[0] = matAcier;
                GetComponent<Renderer>().sharedMaterials = mesmat;
            }
        }
        else if (materiau == 0 || materiau == 3)
        {
            if (!bAngleRond)
            {
                Material mCacheVis = textureCacheVis;
                if (materiau == 0)
                {
                    Material[] mesmat = GetComponent<Renderer>().sharedMaterials;
                    mesmat[2] = mCacheVis;
                    mesmat[0] = matAcier;
                    GetComponent<Renderer>().sharedMaterials = mesmat;
                }
                else
                {
                    Material[] mesmat = GetComponent<Renderer>().sharedMaterials;
                    mesmat[2] = mCacheVis;
                    mesmat[0] = matInox;
                    GetComponent<Renderer>().sharedMaterials = mesmat;
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides this panel's selection object. A base panel uses its parent's child 1, and a
    /// stacked child uses its own child 0. A base panel with bButBresilien delegates to the butBr
    /// on its parent.
    /// </summary>
    public void activerGrille(bool bEtat)
    {
        if (!bButBresilien)
        {
            if (niveau == 1)
            {
                if (gameObject.transform.parent.GetChild(1) != null)
                {
                    gameObject.transform.parent.GetChild(1).gameObject.SetActive(bEtat);
                }
            }
            else
            {
                if (gameObject.transform.GetChild(0) != null)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(bEtat);
                }
            }
        }
        else
        {
            if (niveau == 1) {
                transform.parent.GetComponent<butBr>().activerGrille(bEtat);
            }
            else
            {
                if (gameObject.transform.GetChild(0) != null)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(bEtat);
                }
            }
        }
    }

    /// <summary>
    /// Selects this panel for editing: it fixes what the side allows, opens PanelE31, moves the
    /// highlight here and updates the toggles to match perso and height.
    /// </summary>
    void OnClick()
    {
        // Does nothing while grilles are not editable or when the pointer is over a UI element, so
        // clicks on the panels do not select through them.
        if (Global.bGrillesEditables && !EventSystem.current.IsPointerOverGameObject())
        {
            // Pare-ballon height of this panel's side; 0 means no limit.
            int hauteurMaxpares = 0;
            switch (palissadeFronton)
            {
                case 0:
                    hauteurMaxpares = Global.hauteurPareBallonDefaut0;
                    // Angle panels outside the palissade use the side-3 value when indice is above
                    // 1 and the side-2 value otherwise.
                    if (bAngle && !Global.bAnglesDansPalissade) {
                        if (indice > 1) {
                            hauteurMaxpares = Global.hauteurPareBallonDefaut3;
                        } else {
                            hauteurMaxpares = Global.hauteurPareBallonDefaut2;
                        }
                    }
                    break;
                case 1:
                    hauteurMaxpares = Global.hauteurPareBallonDefaut1;
                    if (bAngle && !Global.bAnglesDansPalissade) {
                        if (indice > 1) {
                            hauteurMaxpares = Global.hauteurPareBallonDefaut3;
                        } else {
                            hauteurMaxpares = Global.hauteurPareBallonDefaut2;
                        }
                    }
                    break;
                case 2:
                    hauteurMaxpares = Global.hauteurPareBallonDefaut2;
                    break;
                case 3:
                    hauteurMaxpares = Global.hauteurPareBallonDefaut3;
                    break;
                default:
                    break;
            }

            CanvasGroup canvasE311 = GameObject.Find("PanelE31-1").GetComponent<CanvasGroup>();
            Toggle tog3m = GameObject.Find("ToggleGrillePerso3m").GetComponent<Toggle>();
            Text txtTog = tog3m.GetComponentInChildren<Text>();
            // A non-zero limit below 3 disables the 3m toggle and greys its text; for example, a
            // side value of 2 blocks 3m, while 0 or 3 leave it usable.
            if ((hauteurMaxpares != 0 && hauteurMaxpares < 3))
            {
                tog3m.interactable = false;
                txtTog.color = new Color(0.706f, 0.706f, 0.706f);
            }
            else
            {
                tog3m.interactable = true;
                txtTog.color = new Color(1f, 1f, 1f);
            }

            // PanelE31-1 is greyed for portail and combined panels, the same cases in which
            // changeHauteur does nothing.
            if (canvasE311 != null) {
                if (!bPortail) {
                    if (bCombineBresilien) {
                        canvasE311.alpha = 0.5f;
                        canvasE311.interactable = false;
                    } else {
                        canvasE311.alpha = 1;
                        canvasE311.interactable = true;
                    }
                } else {
                    canvasE311.alpha = 0.5f;
                    canvasE311.interactable = false;
                }
            }

            // PanelE31-2 is greyed for round angles, which changeMesh ignores.
            CanvasGroup canvasE312 = GameObject.Find("PanelE31-2").GetComponent<CanvasGroup>();
            if (!bAngleRond) {
                if (canvasE312 != null) {
                    canvasE312.alpha = 1;
                    canvasE312.interactable = true;
                }
            } else {
                if (canvasE312 != null) {
                    canvasE312.alpha = 0.5f;
                    canvasE312.interactable = false;
                }
            }

            // Raised before the panel opens and the toggles change, so any changeHauteur or
            // changeMesh triggered by the sync is ignored; it is cleared only after majUIGrille.
            bEmpecherNotificationToggle = true;
            GameObject.Find("PanelE31").GetComponent<notifierAnimPanneaux>().ouvrirPanneau31(true);
            // Only one highlight stays on: the previously selected panel is turned off before this
            // one is turned on.
            if (Global.grilleSelec != null && Global.grilleSelec != this)
            {
                Global.grilleSelec.activerGrille(false);
            }
            activerGrille(true);
            Global.grilleSelec = this;
            // getHauteur gives a stacked child its base panel's height, so the height toggle
            // matches the whole stack.
            majUIGrille(perso, getHauteur());
            bEmpecherNotificationToggle = false;
        }
    }

    /// <summary>
    /// Switches on the material toggle for typegrille and the height toggle for hauteurgrille.
    /// Heights other than 1 to 3 leave the height toggles as they are. GameObject.Find only finds
    /// active objects.
    /// </summary>
    public void majUIGrille(int typegrille, int hauteurgrille)
    {
        string nomObj = "ToggleGrillePerso";
        // 0, 1 and 2 map to Acier, Bois and Plastique; every other value selects Inox.
        if (typegrille == 0)
        {
            GameObject.Find("ToggleGrillePersoAcier").GetComponent<Toggle>().isOn = true;
        }
        else if (typegrille == 1)
        {
            GameObject.Find("ToggleGrillePersoBois").GetComponent<Toggle>().isOn = true;
        }
        else if (typegrille == 2)
        {
            GameObject.Find("ToggleGrillePersoPlastique").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            GameObject.Find("ToggleGrillePersoInox").GetComponent<Toggle>().isOn = true;
        }

        if (hauteurgrille == 1)
        {
            GameObject.Find(nomObj + "1m").GetComponent<Toggle>().isOn = true;
        }
        else if (hauteurgrille == 2)
        {
            GameObject.Find(nomObj + "2m").GetComponent<Toggle>().isOn = true;
        }
        else if (hauteurgrille == 3)
        {
            GameObject.Find(nomObj + "3m").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// Hides every net child, then shows at most one, chosen from the side's default frame height
    /// and pare-ballon height rather than this panel's taille. Frame heights up to 2 use
    /// grilleparefilet45, where pare-ballon 2 to 6 selects children 0 to 4. Frame height 3 uses
    /// grilleparefilet140, where pare-ballon 4 to 6 selects children 0 to 2.
    /// </summary>
    public void majPareFilet()
    {
        grilleparefilet45 pf45 = gameObject.GetComponentInChildren<grilleparefilet45>();
        if (pf45 != null)
        {
            pf45.transform.GetChild(0).gameObject.SetActive(false);
            pf45.transform.GetChild(1).gameObject.SetActive(false);
            pf45.transform.GetChild(2).gameObject.SetActive(false);
            pf45.transform.GetChild(3).gameObject.SetActive(false);
            pf45.transform.GetChild(4).gameObject.SetActive(false);
            // Nothing is shown unless both net components exist under this panel.
            grilleparefilet140 pf140 = gameObject.GetComponentInChildren<grilleparefilet140>();
            if (pf140 != null)
            {
                pf140.transform.GetChild(0).gameObject.SetActive(false);
                pf140.transform.GetChild(1).gameObject.SetActive(false);
                pf140.transform.GetChild(2).gameObject.SetActive(false);

                // Side 0 keeps these values unless the angle override applies.
                int hcadre = Global.hauteurCadresDefaut0;
                int hpare = Global.hauteurPareBallonDefaut0;

                switch (palissadeFronton)
                {
                    case 0:
                        // Angle panels outside the palissade take side 2 or side 3 defaults
                        // depending on iDernierPremier, as in initGrille.
                        if (bAngle && !Global.bAnglesDansPalissade)
                        {
                            if (iDernierPremier == -1)
                            {
                                hcadre = Global.hauteurCadresDefaut2;
                                hpare = Global.hauteurPareBallonDefaut2;
                            }
                            else
                            {
                                hcadre = Global.hauteurCadresDefaut3;
                                hpare = Global.hauteurPareBallonDefaut3;
                            }
                        }

                        // For example, frame height 2 with pare-ballon 4 shows grilleparefilet45
                        // child 2, while frame height 3 with pare-ballon 5 shows
                        // grilleparefilet140 child 1.
                        if (hcadre <= 2) {
                            if (hpare > 0) {
                                pf45.transform.GetChild(hpare - 2).gameObject.SetActive(true);
                            }
                        } else if (hcadre == 3) {
                            // With frame height 3, pare-ballon values of 3 or less leave every net
                            // hidden.
                            if (hpare > 3) {
                                pf140.transform.GetChild(hpare - 4).gameObject.SetActive(true);
                            }
                        }
                        
                        break;
                    case 1:
                        hcadre = Global.hauteurCadresDefaut1;
                        hpare = Global.hauteurPareBallonDefaut1;
                        if (bAngle && !Global.bAnglesDansPalissade)
                        {
                            if (iDernierPremier == -1)
                            {
                                hcadre = Global.hauteurCadresDefaut2;
                                hpare = Global.hauteurPareBallonDefaut2;
                            }
                            else
                            {
                                hcadre = Global.hauteurCadresDefaut3;
                                hpare = Global.hauteurPareBallonDefaut3;
                            }
                        }

                        if (hcadre <= 2) {
                            if (hpare > 0) {
                                pf45.transform.GetChild(hpare - 2).gameObject.SetActive(true);
                            }
                        } else if (hcadre == 3) {
                            if (hpare > 3) {
                                pf140.transform.GetChild(hpare - 4).gameObject.SetActive(true);
                            }
                        }

                        break;
                    // Sides 2 and 3 read their own globals directly and have no angle override;
                    // any other palissadeFronton leaves all nets hidden.
                    case 2:
                        if (Global.hauteurCadresDefaut2 <= 2) {
                            if (Global.hauteurPareBallonDefaut2 > 0) {
                                pf45.transform.GetChild(Global.hauteurPareBallonDefaut2 - 2).gameObject.SetActive(true);
                            }
                        } else if (Global.hauteurCadresDefaut2 == 3) {
                            if (Global.hauteurPareBallonDefaut2 > 3) {
                                pf140.transform.GetChild(Global.hauteurPareBallonDefaut2 - 4).gameObject.SetActive(true);
                            }
                        }
                        
                        
                        break;
                    case 3:
                        if (Global.hauteurCadresDefaut3 <= 2) {
                            if (Global.hauteurPareBallonDefaut3 > 0) {
                                pf45.transform.GetChild(Global.hauteurPareBallonDefaut3 - 2).gameObject.SetActive(true);
                            }
                        } else if (Global.hauteurCadresDefaut3 == 3) {
                            if (Global.hauteurPareBallonDefaut3 > 3) {
                                pf140.transform.GetChild(Global.hauteurPareBallonDefaut3 - 4).gameObject.SetActive(true);
                            }
                        }
                        
                        break;
                }
            }
        }
    }
}
