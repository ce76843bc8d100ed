/*
 * A pressable button that swaps between a normal and an active sprite by alpha while it is held,
 * and raises Clicked on click; PlayPressSound is empty here for subclasses to override.
 */
using UnityEngine;

public class GuiButton : ApacheComponent
{
	public delegate void ButtonEventHandler();
	
	public event ButtonEventHandler Clicked;
	
	public UISprite NormalSprite;
	public UISprite ActiveSprite;
	
	
	protected virtual void Start()
	{
		SetSpriteVisible(ActiveSprite, false);
	}
	
	public virtual void OnPress(bool isDown)
	{
		if (isDown)
		{
			PlayPressSound();
		}
		
		// Without an active sprite, the normal sprite stays shown and only the sound plays.
		if (ActiveSprite == null)
		{
			return;
		}
		
		if (isDown)
		{
			SetSpriteVisible(NormalSprite, false);
			SetSpriteVisible(ActiveSprite, true);
		}
		else
		{
			SetSpriteVisible(ActiveSprite, false);
			SetSpriteVisible(NormalSprite, true);
		}
	}
	
	public virtual void OnClick()
	{
		if (Clicked != null)
		{
			Clicked();
		}		
	}
	
	protected void SetSpriteVisible(UISprite sprite, bool isVisible)
	{
		if (sprite == null)
		{
			return;
		}
		
		sprite.alpha = (isVisible) ? 1 : 0;
	}
	
	protected virtual void PlayPressSound()
	{
	}
}
