/*
 * Plays a sound when an object tagged "ball" touches this object, by physical collision or by
 * entering a trigger. With dependingOnRules set, it plays only while
 * gameControler.shotOnGoalIsAllowed is above 1.
 */
using UnityEngine;

public class playSoundOnCollision : MonoBehaviour
{
    public AudioSource audioFile;
    /// <summary>
    /// When false, every ball contact plays the sound whatever the game state.
    /// </summary>
    public bool dependingOnRules;

    private void OnCollisionEnter(Collision otherObject)
    {
        if (otherObject.transform.tag == "ball")
        {

            if (dependingOnRules)
            {
                if (gameControler.shotOnGoalIsAllowed > 1)
                {
                    
                    audioFile.Play();

                }
            }
            else
            {
               
                audioFile.Play();
            }


        }
    }

    /// <summary>
    /// Trigger colliders raise this instead of OnCollisionEnter, so the same check repeats here.
    /// </summary>
    private void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.transform.tag == "ball")
        {

            if (dependingOnRules)
            {
                if (gameControler.shotOnGoalIsAllowed > 1)
                {
                    
                    audioFile.Play();

                }
            }
            else
            {
                
                audioFile.Play();
            }


        }

    }
}
