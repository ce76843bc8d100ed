/*
 * An empty abstract base over ApacheComponent that adds no members of its own.
 */
using UnityEngine;

public abstract class GuiGuiBase : ApacheComponent
{  
}
