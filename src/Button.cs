/*
 * Acts only on the first call: it greys the button's renderers, plays its sound, turns off its
 * light, moves it by yMovementOnTrigger on y and calls Trigger on each listed Triggered object.
 * Later calls change nothing.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public float yMovementOnTrigger = -0.2f;
	
	public Triggered[] triggered;
	public Renderer[] buttonRenderers;
	public Color disabledButtonColor;
	public Light buttonLight;
	public Transform buttonTransform;
	
	private bool isTriggered;
	
	void Start ()
	{
		isTriggered = false;
	}
	
	public void ButtonTriggered()
	{
		if(!isTriggered)
		{
			foreach(Renderer renderer in buttonRenderers)
			{
				renderer.material.color = disabledButtonColor;
			}
			audio.Play();
			buttonLight.enabled = false;
			
			isTriggered = true;
			
			Vector3 buttonPos = buttonTransform.position;
			buttonPos.y += yMovementOnTrigger;
			buttonTransform.position = buttonPos;
			
			foreach(Triggered triggerable in triggered)
			{
				triggerable.Trigger();
			}
		}
	}
}
