/*
 * The languages the game shows; stored as an int in the "Language" pref.
 */
public enum Languages
{
	Russian,
	English
}
