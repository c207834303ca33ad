//produits du devis (Global.listeProduitsDevis)
public class containerProduitsDevis {
}
