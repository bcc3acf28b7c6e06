/*
 * Enums shared by other scripts: weapon kinds, pickup kinds, and four separate sets of tool modes.
 */
using UnityEngine;

public enum GunType{ Hatchet, Pistol, M4, Shotgun }
public enum ToolName
{ 
	Hand,
	Brush,
	Eraser
}
public enum characterToolName
{
	Hand,
	Brush,
	Move,
	Eraser
}
public enum itemsToolName
{
	Hand,
	Brush,
	Move,
	Eraser
}
public enum pickupType
{
	pistol,
	m4,
	shotgun,
	medic,
	monet
}
public enum triggerToolName
{
	Hand,
	Brush,
	Move,
	Eraser
}
