/*
 * Drives the Animator's Mood integer from Targeting. The mood is medium while a target exists, and
 * calm once the target has been gone longer than a random cooldown picked at start. The Animator
 * only gets a new value, plus a transition trigger, when the mood changes. Every frame it also
 * discards rotation about every axis but z.
 */
using UnityEngine;

public class CatAnimationController : MonoBehaviour
{
	public float minMoodCooldown = 1f;
	public float maxMoodCooldown = 6f;
	public SpriteRenderer sprite;
	public Targeting targeting;
	
	private Animator animator;
	private int animationMood;
	private int lastAnimationMood;
	private float moodCooldownTime;
	private bool hasTarget;
	private float timeTargetLost = 10f;
	
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer>();
		
		animator = GetComponent<Animator>();
		
		animator.SetInteger("Mood", (int)AnimMoodState.calm);
		animator.SetTrigger("TransitionTrigger");
		
		moodCooldownTime = Random.Range(minMoodCooldown, maxMoodCooldown);
	}
	
	public void setTransitionInteger(string name, int animationInt)
	{
		animator.SetInteger(name, animationInt);
		animator.SetTrigger("TransitionTrigger");
	}
	
	void Update ()
	{
		if(targeting.HasTarget())
		{
			if(!hasTarget)
				hasTarget = true;
			
			animationMood = (int)AnimMoodState.medium;
		}
		else
		{
			if(hasTarget)
			{
				hasTarget = false;
				timeTargetLost = Time.time;
			}
			
			// timeTargetLost starts at 10, so if no target was ever seen, calm is set only after
			// Time.time passes 10 plus the cooldown.
			if(Time.time - timeTargetLost > moodCooldownTime)
				animationMood = (int)AnimMoodState.calm;
		}
		
		if(animationMood != lastAnimationMood)
		{
			setTransitionInteger("Mood", animationMood);
			lastAnimationMood = animationMood;
		}
		
		//Only allow body to rotate around z-axis
		float tempZ = transform.eulerAngles.z;
        transform.rotation = Quaternion.identity;
        Vector3 tempRot = transform.eulerAngles;
        tempRot.z = tempZ;
        transform.eulerAngles = tempRot;
	}
}
