/*
 * Unity component holding a player name, player data and a URL, with an empty Start.
 */
using UnityEngine;

public class readPHP : MonoBehaviour {

    public string Playername;
    public string Playerdata;

    /// <summary>
    /// A value saved in the scene or prefab replaces this default.
    /// </summary>
    public string postDataURL = "http://scores.example/lecture.php";

    void Start()
    {
    }
}
