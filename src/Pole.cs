/*
 * When a Ball-tagged object collides, it reports the pole hit with its contact point, plays a
 * sound and sets GoalKeeper.Share._isTouchedTheBall to 0.
 */
using UnityEngine;

public class Pole : MonoBehaviour
{
	public Area _myPole;
	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag.Equals("Ball")) {
			GoalDetermine.share.hitPole (_myPole,other.contacts[0].point);
            if(AudioManager.share!=null)
                AudioManager.share.playSoundSFX(SOUND_NAME.Ball_Hit_Bar);
			GoalKeeper.Share._isTouchedTheBall = 0;
		}
	}
}
