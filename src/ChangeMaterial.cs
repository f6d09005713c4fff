/*
 * Sets this object's renderer material from PlayerPrefs car flags. ChangeCar runs once in Start,
 * and Update keeps forcing the default material while Car1Select to Car4Select are all 0.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
    #region Public Variables

    public static ChangeMaterial instance;
	public Material RedCar;
	public Material blueCar;
	public Material BlackCar;
	public Material WhiteCar;
	public Material DefaultCar;

    #endregion

    void Start()
    {
        instance = this;

        ChangeCar();
    }

    void Update()
    {
        // Runs every frame, so this default overrides any material set earlier whenever the four
        // select flags are all 0.
        if (PlayerPrefs.GetInt("Car1Select") == 0 && PlayerPrefs.GetInt("Car2Select") == 0 && PlayerPrefs.GetInt("Car3Select") == 0 && PlayerPrefs.GetInt("Car4Select") == 0)
        {
            GetComponent<Renderer>().material = DefaultCar;
        }

    }

	public void ChangeCar()
	{
		// Branch order decides ties: with Car2 and Car3 both owned and selected, blueCar wins. A
		// car that is selected but neither owned nor temporary falls through to the next branch.
		if ((PlayerPrefs.GetInt("Car1") == 1||PlayerPrefs.GetInt("Car1Temporary") == 1) && PlayerPrefs.GetInt("Car1Select") == 1) 
		{
                    GetComponent<Renderer>().material = RedCar;
		} 

		else if((PlayerPrefs.GetInt("Car2") == 1||PlayerPrefs.GetInt("Car2Temporary") == 1) && PlayerPrefs.GetInt("Car2Select") == 1)
		{
                    GetComponent<Renderer>().material = blueCar;
		}

		else if((PlayerPrefs.GetInt("Car3") == 1||PlayerPrefs.GetInt("Car3Temporary") == 1) && PlayerPrefs.GetInt("Car3Select") == 1)
		{
				GetComponent<Renderer>().material = BlackCar;
		}

		else if((PlayerPrefs.GetInt("Car4") == 1 || PlayerPrefs.GetInt("Car4Temporary") == 1) && PlayerPrefs.GetInt("Car4Select") == 1)
		{
				GetComponent<Renderer>().material = WhiteCar;
		}
        else if(PlayerPrefs.GetInt("Car0Select") == 1)
        {
            GetComponent<Renderer>().material = DefaultCar;
        }

	
						}


}
