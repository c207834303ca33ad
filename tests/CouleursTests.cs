/*
 * Selecting object 3 in the colour panel and then colour 4 gives the post material that colour and
 * shows its label, with no new project needed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CouleursTests
{
	[Fact]
	public void ChoisirLaCouleurDesPoteaux()
	{
		using (Programme p = new Programme())
		{
			p.Executer("call MajUICouleurs majUIcouleurs.selectionnerObjet 3", "call MajUICouleurs majUIcouleurs.changeCouleur 4");
			majUIcouleurs c = p.Composant<majUIcouleurs>("MajUICouleurs");
			Assert.Equal(new Color(0.000f, 0.310f, 0.486f, 1.0f), c.matPoteaux.color);
			Assert.Equal("Bleu - RAL 5010", p.Composant<Text>("TexteCouleurChoisie").text);
		}
	}
}
