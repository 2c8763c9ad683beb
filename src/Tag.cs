/*
 * Four constant label strings, each value spelled exactly as its field name.
 */
using UnityEngine;

public class Tag 
{
	public const string Player = "Player";
	public const string Shell = "Shell";
	public const string Touch = "Touch";
	public const string Fairy = "Fairy";
}
