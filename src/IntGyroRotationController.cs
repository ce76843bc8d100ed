/*
 * Applies the device gyroscope's attitude, remapped into the scene's frame, to a target transform
 * whenever the reading changes.
 */
using UnityEngine;

public class IntGyroRotationController : MonoBehaviour {
    public Transform objectToRotate;
    private Gyroscope gyro;
    private readonly Quaternion rotationAdjustment = Quaternion.Euler(new Vector3(90, -45, 0));
    private Quaternion prevGyroAttitude = Quaternion.identity;

    #region Unity Methods
    /// <summary>
    /// gyro is only assigned here, so GetRotationToApply needs Start to have run.
    /// </summary>
    protected void Start() {
        gyro = Input.gyro;
        gyro.enabled = true;
    }

    protected void LateUpdate() {
        // Comparing each component skips the write while the attitude is unchanged.
        if (gyro.attitude.x != prevGyroAttitude.x ||
            gyro.attitude.y != prevGyroAttitude.y ||
            gyro.attitude.z != prevGyroAttitude.z ||
            gyro.attitude.w != prevGyroAttitude.w) {
            prevGyroAttitude = gyro.attitude;
            objectToRotate.rotation = GetRotationToApply();
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Negates pitch and yaw of the attitude's Euler angles, then premultiplies the fixed 90°, -45°
    /// offset.
    /// </summary>
    public Quaternion GetRotationToApply() {
        Vector3 euler = gyro.attitude.eulerAngles;
        euler.x = -euler.x;
        euler.y = -euler.y;
        return rotationAdjustment * Quaternion.Euler(euler);
    }
    #endregion
}
