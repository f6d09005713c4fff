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

        // This drops per frame, not per second. Starting at 5, it turns negative after 13 frames
        // and keeps falling faster.
        mSpeed -= 0.4f;

    }
}
