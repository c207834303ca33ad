using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
	static int[] Compter(Programme p, string ligne)
	{
		GameObject go = Hote.Trouver(ligne);
		grille[] cadres = go.GetComponentsInChildren<grille>().Where(g => g.niveau == 1).ToArray();
		poteau[] poteaux = go.GetComponentsInChildren<poteau>();
		return new[]
		{
			poteaux.Count(x => !x.bVolley && !x.bBut), poteaux.Count(x => x.bVolley), poteaux.Count(x => x.bBut),
			cadres.Count(g => !g.bAngle && g.largeurGrille == 0), cadres.Count(g => !g.bAngle && g.largeurGrille == 1),
			cadres.Count(g => !g.bAngle && g.largeurGrille == 2), cadres.Count(g => g.bAngle), go.GetComponentsInChildren<but>().Length
		};
	}

	// terrain 24 m x 15 m, angles à 45°, volley : cases comptées à la main d'après palissade et fronton
	[Fact]
	public void LArenePardefautSeConstruit()
	{
		using (Programme p = new Programme())
		{
			p.Executer("call PalissadeHaut palissade.majLigne", "call palissadeBas palissade.majLigne");
			// palissade : 85 cases, poteaux 5 13 21 29 37 | volley 43 | 51 59 67 75 81 ; 2m x8, 1m55 x2, 2 angles
			int[] palissade = { 10, 1, 0, 0, 2, 8, 2, 0 };
			Assert.Equal(palissade, Compter(p, "PalissadeHaut"));
			Assert.Equal(palissade, Compter(p, "palissadeBas"));
			// fronton : 57 cases, poteaux 5 9 15, but 23-35, 43 49 53 ; 1m, 1m55, 2m de chaque côté du but
			int[] fronton = { 6, 0, 2, 2, 2, 2, 0, 1 };
			Assert.Equal(fronton, Compter(p, "FrontonGauche"));
			Assert.Equal(fronton, Compter(p, "FrontonDroite"));
		}
	}
}
