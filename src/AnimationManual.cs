using UnityEngine;

public class AnimationManual : MonoBehaviour
{
    #region Private Variables

    /// <summary>
    /// This is a fixed step per frame, not scaled by time, so the pulse speed follows the frame
    /// rate.
    /// </summary>
    private float scaleRate = 0.07f;

    private float minScale = 1f;
    private float maxScale = 2.5f;
    #endregion

  
    void Start()
    {

    }

    void Update()
    {
        Animate();
    }

    /// <summary>
    /// Applies the scale rate on the circle pointer.
    /// </summary>
    public void ApplyScaleRate()
    {
        transform.localScale += Vector3.one * scaleRate;
    }

    /// <summary>
    /// Above function is applied additively so granting effect of grow and shrink effect on circle pointer
    /// </summary>
    public void Animate()
    {
        // Increment or decrement the scaleRate on conditions that we are no going more or less than 1 or 2.5 as we ant our scale factor range i.e. in bw 1-2.5
        if (transform.localScale.x < minScale)
        {
            // The bound is checked before the step, so the scale overshoots by up to one step.
            // From 1.0 it reaches 2.54 before turning back.
            scaleRate = Mathf.Abs(scaleRate);
        }
        else if (transform.localScale.x > maxScale)
        {
            scaleRate = -Mathf.Abs(scaleRate);
        }

        ApplyScaleRate();

    }
}
