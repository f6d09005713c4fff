using UnityEngine;

/// <summary>
/// Holds the background sound clip.
/// </summary>
public class AudioHandler : MonoBehaviour
{

    #region Public Variables

    /// <summary>
    /// This is set in the Inspector; this class only stores it.
    /// </summary>
    public AudioClip BGSound;

    #endregion


    void Start()
    {

    }

    void Update()
    {
    
    }

    

}
