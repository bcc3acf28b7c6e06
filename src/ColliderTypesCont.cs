/*
 * Collider types a tile can have; the values are the saved collider types and index
 * TileSettingsPanel.ColliderTypes.
 */
public enum ColliderTypesCont
{
	nocollider,
	left,
	right,
	box,
	top,
	water,
	fire
}
