/*
 * Counts down from effectDuration every time the object is enabled, then stops its particle system
 * and its children and disables any CFX_Demo_Translate on the same object so the effect stops
 * moving.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f; // set same as "Start Lifetime / MainModule"

    private float remainingTime;

    private void OnEnable()
    {
        // Resetting here lets a re-enabled object run the full duration again.
        remainingTime = effectDuration;
    }

    private void Update()
    {
        if (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;

            if (remainingTime <= 0) // if effect should be stopped
            {
                GetComponent<ParticleSystem>().Stop(true);

                // disable translation script, if one is attached
                CFX_Demo_Translate cfxTranslateScript = gameObject.GetComponent<CFX_Demo_Translate>();
                if (cfxTranslateScript != null)
                    cfxTranslateScript.enabled = false;
            }
        }
    }
}
