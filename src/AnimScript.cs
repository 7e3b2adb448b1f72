/*
 * Keeps an object's animation state ("Idle", "IdleSad", "IdleHappy", "Grabbed", "PickedUp",
 * "LetGo"): SetState plays the Animation clip of that name on this object when it has an
 * Animation, and a state it already has changes nothing.
 */
using UnityEngine;

public class AnimScript : MonoBehaviour
{
	string m_state = string.Empty;

	public void SetState(string state)
	{
		if (state == m_state)
			return;

		m_state = state;

		if (animation != null)
			animation.Play(state);
	}
}
