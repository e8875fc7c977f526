/*
 * Base for activatable objects; subclasses override Trigger, and this version only warns.
 */
using UnityEngine;

public class Triggered : MonoBehaviour 
{
	public virtual void Trigger()
	{
		Debug.Log( "WARNING: baseclass Trigger() called!");
	}
}
