/*
 * Keeps one of the Powerups objects active. GenerateDifferentPower picks a random case, switches
 * every entry off, then switches on the entry mapped to that case. Start publishes the component
 * as a static instance for other scripts.
 */
using UnityEngine;

public class PowerScript : MonoBehaviour {

    public static PowerScript instance;
	
	// Use this for initialization
	void Start () {
        instance = this;
	}
 
    public GameObject[] Powerups;
    public int _iRandomPowerUp;

    public void GenerateDifferentPower()
    {
        // The int overload excludes the upper bound, so the result is 0 to 4.
        _iRandomPowerUp = Random.Range(0, 5);
        switch (_iRandomPowerUp)
        {
            case 0:
                DeactivePowerUp();
                Powerups[0].SetActive(true);
                break;

            case 1:
                DeactivePowerUp();
                Powerups[1].SetActive(true);
                break;

            case 2:
                DeactivePowerUp();
                Powerups[2].SetActive(true);
                break;

            case 3:   
                DeactivePowerUp();
                Powerups[3].SetActive(true);
                break;
                
            case 4:          
                DeactivePowerUp();
                Powerups[5].SetActive(true);
                break;
               
        }
    }

    private void DeactivePowerUp()
    {
        // Indexes 0 through 5 are accessed directly, so Powerups must hold at least six entries.
        Powerups[0].SetActive(false);
        Powerups[1].SetActive(false);
        Powerups[2].SetActive(false);
        Powerups[3].SetActive(false);
        Powerups[4].SetActive(false);
        Powerups[5].SetActive(false);

    }

}
