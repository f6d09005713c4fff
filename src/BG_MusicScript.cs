/*
 * Plays one of two clips on this object's AudioSource, restarting playback each call: GameSound[0]
 * for the game and GameSound[1] for the menu. The static instance is null until Start runs.
 */
using UnityEngine;






public class BG_MusicScript : MonoBehaviour {

    #region Public Variables

    public static BG_MusicScript instance;

    public AudioClip[] GameSound;

    #endregion
    // Use this for initialization
    void Start ()
    {
	    instance =this;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void GameBgMusic()
    {
        GetComponent<AudioSource>().clip = GameSound[0];

        GetComponent<AudioSource>().Play();
    }

    public void MenuBgMusic()
    {
        GetComponent<AudioSource>().clip = GameSound[1];

        GetComponent<AudioSource>().Play();
    }
}
