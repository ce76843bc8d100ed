using UnityEngine;

/// <summary>
/// While enabled, a one-finger drag turns the car about its up axis and a two-finger pinch scales
/// it within MinScale..MaxScale.
/// </summary>
public class ExtGesturesController : ApacheComponent
{
    public ExtCarController CarController;
    public bool IsEnabled;
    /// <summary>
    /// Degrees per pixel of horizontal drag.
    /// </summary>
    public float RotationSpeed = 0.5f;
    public float MinScale = 0.5f;
    public float MaxScale = 2f;

    protected void Update()
    {
        if (!IsEnabled)
        {
            return;
        }

        Transform car = CarController.transform;

        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            car.rotation = car.rotation * Quaternion.Euler(0, -Input.GetTouch(0).deltaPosition.x * RotationSpeed, 0);
        }
        else if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            float previousDistance = ((touchZero.position - touchZero.deltaPosition) - (touchOne.position - touchOne.deltaPosition)).magnitude;
            float distance = (touchZero.position - touchOne.position).magnitude;

            if (previousDistance > 0)
            {
                float scale = Mathf.Clamp(car.localScale.x * distance / previousDistance, MinScale, MaxScale);
                car.localScale = new Vector3(scale, scale, scale);
            }
        }
    }
}
