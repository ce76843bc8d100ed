/*
 * Holds the settings and shared state for orbiting around a target transform; the class is
 * abstract and has no per-frame logic of its own. Four serializable groups expose zoom, angle
 * limits, mirroring flags and speeds in the Inspector. Start records the platform, turns the
 * mirror flags into sign factors and may hide the cursor. It then seeds the yaw and pitch
 * accumulators from the transform's current rotation.
 */
using UnityEngine;

[System.Serializable]
public class ZoomGroup
{
	public bool enable;
	public float distance = 10f;
	public float distanceMin = 3f;
	public float distanceMax = 15f;
	public int speed = 10;
}

[System.Serializable]
public class LimitsGroup
{
	public bool xEnable = false;
	public float xMin = 0f;
	public float xMax = 0f;
	
	public bool yEnable = false;
	public float yMin = -20f;
	public float yMax = 80f;
}

[System.Serializable]
public class SettingsGroup
{
	public bool horizontal_mirror = true;
	public bool vertical_mirror = false;
	public bool showCursor = false;
}

[System.Serializable]
public class SpeedsGroup
{
	public float xOrbit = 250f;
	public float yOrbit = 120f;
	public float brake = 10f;
}

public abstract class AdvancedTouchOrbit : MonoBehaviour
{
	public Transform target;
	public bool enableX = false;
	public bool enableY = false;
	
	public SpeedsGroup speed;
	public LimitsGroup limits;
	public ZoomGroup zoom;
	public SettingsGroup settings;
	
	/// <summary>
	/// x holds the yaw (Euler Y) and y holds the pitch (Euler X), so each axis maps across rather
	/// than by name.
	/// </summary>
	protected float x = 0.0f;
	protected float y = 0.0f;
	protected Vector2 inertia;
	protected Vector2 preinertia;
	protected Quaternion rotation;
	protected RuntimePlatform platform;
	protected Vector2 mpos_previous;
	protected Vector2 mpos_actual;
	protected Vector2 delta_mouse;
	/// <summary>
	/// Mirror factors: Start sets mirror_x to -1 when horizontal_mirror is set and mirror_y to 1
	/// when vertical_mirror is set; otherwise they stay 1 and -1.
	/// </summary>
	protected int mirror_x = 1;
	protected int mirror_y = -1;
	
	/// <summary>
	/// Start overwrites x and y from the transform, so a call made before Start is lost; call it
	/// afterwards for the value to hold.
	/// </summary>
	public void SetInitialRotation(Vector3 eulerAngles)
	{
		this.x = eulerAngles.y;
	    this.y = eulerAngles.x;
	}

	public void SetInitialRotation(Vector2 angles)
	{
		this.x = angles.y;
	    this.y = angles.x;
	}

	protected void Start() 
	{
		platform = Application.platform;
		
		if(settings.horizontal_mirror) 
		{
			mirror_x = -1;
		}	
		
		if(settings.vertical_mirror) 
		{
			mirror_y = 1;
		}
		
		if(!settings.showCursor) 
		{
			Screen.showCursor = false;
		}
		
	    Vector3 angles = transform.eulerAngles;
	    x = angles.y;
	    y = angles.x;
	}
}
