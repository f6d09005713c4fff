/*
 * Plays one-shot sounds on the attached AudioSource from fixed GameSound slots: 0 click, 1 coin, 2
 * blast, 3 power-up.
 */
using UnityEngine;

public class GameSoundsScript : MonoBehaviour {

	public static GameSoundsScript instance;
	public AudioClip[] GameSound;
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public  void ButtonClick()
	{
		GetComponent<AudioSource>().PlayOneShot(GameSound[0]);
	}
	public void CoinCollection()
	{
		GetComponent<AudioSource>().PlayOneShot(GameSound[1]);
	}
	public void CarBlast()
	{
		GetComponent<AudioSource>().PlayOneShot(GameSound[2]);
	}
	public void CollectPowerUp()
	{
		GetComponent<AudioSource>().PlayOneShot(GameSound[3]);
	}
}
