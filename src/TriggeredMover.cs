/*
 * Once triggered, eases the object toward its start position plus moveDelta and snaps it there
 * within 0.1 units.
 */
using UnityEngine;

public class TriggeredMover : Triggered 
{
	public Vector3 moveDelta;
	public float moveSpeed = 1;

	private Vector3 goalPos;
	private bool isMoving;

	private void Start()
	{
		// The goal is fixed once at Start, so a trigger after arrival does nothing.
		goalPos = this.transform.position + moveDelta;
	}

	private void Update()
	{
		if ( isMoving )
		{
			if ( Vector3.Distance( this.transform.position, goalPos ) < 0.1f )
			{
				this.transform.position = goalPos;
				isMoving = false;
			}
			else
			{
				// Lerping from the current position slows the approach near the goal, hence the
				// snap threshold.
				this.transform.position = Vector3.Lerp( this.transform.position, goalPos, Time.deltaTime*moveSpeed );
			}
		}
	}

	public override void Trigger()
	{
		Move ();
	}

	private void Move()
	{
		if ( this.transform.position != goalPos )
		{
			isMoving = true;
		}
	}
}
