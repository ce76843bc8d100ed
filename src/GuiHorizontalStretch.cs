/*
 * Resizes a UIWidget as the screen's aspect ratio changes from the design ratio, either keeping
 * its share of the design width or keeping its pixel gap to it. Awake requires the widget. Start
 * records both measures from the design layout and applies the chosen one once. Outside the editor
 * it can then poll every 0.125 s.
 */
using System;
using System.Collections;
using UnityEngine;

public class GuiHorizontalStretch : ApacheComponent 
{
	public enum ScaleMethods
	{
		Percentage, PixelDifference
	}
	
	public GuiDesignProperties DesignProperties;
	
	public ScaleMethods ScaleMethod = ScaleMethods.PixelDifference;
	
	public bool ShouldUpdateAtRuntime;
	
	private UIWidget widget;
	
	private float widgetDesignWidthPerunage;
	
	private float widgetDesignWidthScreenWidthPixelDifference;
	
	private float lastUpdateScreenWidth;
	
	private bool hasStarted;
	
	public void OnEnable()
	{
		if (ShouldUpdateAtRuntime && hasStarted && !Application.isEditor)
		{
			StartCoroutine(UpdateHorizontalScaleCoroutine());
		}
	}
	
	public void Awake()
	{
		widget = GetComponent<UIWidget>();
		
		// Fails at once with the GameObject's name, since every later step reads widget.
		if (widget == null)
		{
			throw new WidgetNotFoundException(gameObject.name);
		}		
	}
	
	public void Start()
	{
		widgetDesignWidthPerunage = (float)widget.width / (float)DesignProperties.Width;
		
		widgetDesignWidthScreenWidthPixelDifference = (float)DesignProperties.Width - (float)widget.width;
		
		UpdateHorizontalScale();
		
		hasStarted = true;

		if (ShouldUpdateAtRuntime && !Application.isEditor)
		{
			StartCoroutine(UpdateHorizontalScaleCoroutine());
		}
	}
	
	private void UpdateHorizontalScale()
	{
		float newWidth = (float)Screen.width;
		
		// Only the screen width is compared, and it starts at 0, so the first call proceeds for
		// any nonzero width.
		if (newWidth == lastUpdateScreenWidth)
		{
			return;
		}
		
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		// Design width 1024 at ratio 1.333 on a 1136x640 screen gives 1363.2. A 1000-wide widget
		// then becomes 1332 by Percentage (a 0.977 share) or 1340 by PixelDifference (a 24-pixel
		// gap).
		float newWidgetWidth = screenAspectRatio / DesignProperties.AspectRatio * DesignProperties.Width;

		if (ScaleMethod == ScaleMethods.Percentage)
		{
			widget.width = (int)Math.Ceiling(widgetDesignWidthPerunage * newWidgetWidth);
		}
		else if (ScaleMethod == ScaleMethods.PixelDifference)
		{
			widget.width = (int)Math.Ceiling(newWidgetWidth - widgetDesignWidthScreenWidthPixelDifference);
		}

		lastUpdateScreenWidth = newWidth;
	}
	
	private IEnumerator UpdateHorizontalScaleCoroutine()
	{
		while (true)
        {
			yield return new WaitForSeconds(0.125f);
			
			UpdateHorizontalScale();
		}
	}
	
	private class WidgetNotFoundException : System.Exception
	{
		private const string ExceptionMessage = "A widget was expected to be attached to GameObject \"{0}\" but was not found.";
		
		public WidgetNotFoundException(string gameObjectName) : base (string.Format(ExceptionMessage, gameObjectName))
		{
		}
	}
} 
