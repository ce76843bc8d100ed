/*
 * Keeps a widget's horizontal offset in step with screen width as the aspect ratio moves away from
 * the design ratio. Start records the X position as a fraction of the design half-width and places
 * the widget once. Outside the editor, when ShouldUpdateAtRuntime is set, a coroutine re-checks
 * every 0.125 s.
 */
using System;
using System.Collections;
using UnityEngine;

public class GuiHorizontalAnchor : ApacheComponent 
{  
	public GuiDesignProperties DesignProperties;
	
	public bool ShouldUpdateAtRuntime;
	
	private float localPositionXPerunage;

	private float screenAspectRatio;
	
	private float lastUpdateScreenAspectRatio;
	
	private bool hasStarted;
	
	public void OnEnable()
	{
		// hasStarted keeps this from doubling Start's coroutine on the first enable, which Unity
		// calls before Start.
		if (ShouldUpdateAtRuntime && hasStarted && !Application.isEditor)
		{
			StartCoroutine(UpdateHorizontalAlignmentCoroutine());
		}
	}
	
	public void Start()
	{
		localPositionXPerunage = transform.localPosition.x / DesignProperties.HalfWidth;
		
		UpdateHorizontalAlignment();
		
		hasStarted = true;

		if (ShouldUpdateAtRuntime && !Application.isEditor)
		{
			StartCoroutine(UpdateHorizontalAlignmentCoroutine());
		}
	}
	
	private void UpdateHorizontalAlignment()
	{
		screenAspectRatio = (float)Screen.width / (float)Screen.height;

		// Skips the work when the ratio is unchanged, or equals the design ratio before any move, so
		// the design position stays put.
		if (screenAspectRatio == lastUpdateScreenAspectRatio || (screenAspectRatio == DesignProperties.AspectRatio && lastUpdateScreenAspectRatio == 0))
		{
			return;
		}
		
		if (localPositionXPerunage == 0)
		{
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
			return;
		}
		
		// A fraction of 0.5 at half-width 512 and design ratio 1.333, on a 1136x640 screen
		// (1.775), gives 1.331 × 256 = 340.8.
		float newX = (screenAspectRatio / DesignProperties.AspectRatio * (DesignProperties.HalfWidth * localPositionXPerunage));
		// Rounds away from the centre, negatives down and positives up, so 340.8 becomes 341.
		newX = (localPositionXPerunage < 0) ? (float)Math.Floor(newX) : (float)Math.Ceiling(newX);
        transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);
		
		lastUpdateScreenAspectRatio = screenAspectRatio;
	}
	
	private IEnumerator UpdateHorizontalAlignmentCoroutine()
	{
		while (true)
        {
			yield return new WaitForSeconds(0.125f);
			
			UpdateHorizontalAlignment();
		}
	}
} 
