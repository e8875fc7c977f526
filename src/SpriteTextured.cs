/*
 * Each frame, copies the current sprite's texture onto this object's material.
 */
using UnityEngine;

public class SpriteTextured : MonoBehaviour 
{

	public SpriteRenderer spriteRenderer;
	
	private void Start () 
	{
	
	}
	
	void Update() 
	{
		GetComponent<Renderer>().material.mainTexture = spriteRenderer.sprite.texture;
	}
}
