using UnityEngine;

public class CarExplosionEffect : MonoBehaviour
{
    #region Public Variables

    public float fallSpeed = 8f;

    public float spinSpeed = 10000f;
    #endregion

    #region Private Variables

    private float mSpeed = 5f;
    #endregion
    void Start()
    {

    }

    void Update()
    {
        // spinning the debris around the x axis
        transform.Rotate(Vector3.left * spinSpeed * Time.deltaTime);

        // moving the debris up with a speed that keeps dropping, so it falls back down
        transform.Translate(Vector3.up * mSpeed * Time.smoothDeltaTime, Space.World);

        // This drops by 24 a second (0.4 a frame at 60 frames a second). Starting at 5, it turns
        // negative after about 0.2 s and keeps falling faster.
        mSpeed -= 24f * Time.deltaTime;

    }
}
