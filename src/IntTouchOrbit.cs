using UnityEngine;

/// <summary>
/// The interior camera's touch look: a one-finger drag turns yaw x and pitch y, the motion carries
/// on after release as inertia slowed by speed.brake, and with zoom the camera keeps its distance
/// from the target.
/// </summary>
public class IntTouchOrbit : AdvancedTouchOrbit
{
    protected void Update()
    {
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // A drag across the whole screen turns xOrbit degrees of yaw or yOrbit degrees of pitch.
            delta_mouse = Input.GetTouch(0).deltaPosition;
            inertia = new Vector2(mirror_x * delta_mouse.x / Screen.width * speed.xOrbit,
                                  mirror_y * delta_mouse.y / Screen.height * speed.yOrbit);
        }
        else
        {
            inertia = inertia * Mathf.Clamp(1 - speed.brake * Time.deltaTime, 0, 1);
        }

        if (enableX)
        {
            x = ClampAngle(x + inertia.x, limits.xEnable, limits.xMin, limits.xMax);
        }
        if (enableY)
        {
            y = ClampAngle(y + inertia.y, limits.yEnable, limits.yMin, limits.yMax);
        }

        rotation = Quaternion.Euler(y, x, 0);
        transform.rotation = rotation;

        if (zoom.enable && target != null)
        {
            zoom.distance = Mathf.Clamp(zoom.distance, zoom.distanceMin, zoom.distanceMax);
            transform.position = target.position + rotation * new Vector3(0, 0, -zoom.distance);
        }
    }

    /// <summary>
    /// Angles from eulerAngles run 0..360, so they are taken to -180..180 before the limits apply.
    /// </summary>
    private static float ClampAngle(float angle, bool isLimited, float min, float max)
    {
        if (!isLimited)
        {
            return angle;
        }
        angle = angle > 180 ? angle - 360 : angle;
        return Mathf.Clamp(angle, min, max);
    }
}
