// Stand-in for the rewarded-video ad plug-in: when its object is raised to y 1, a video is asked for; it
// counts as watched at once and the object is moved to y 2, where MainMenu grants the reward.
using UnityEngine;

public class RewardedVideo : MonoBehaviour
{
    void Update()
    {
        if (transform.position.y != 1) return;
        Debug.Log("rewarded video watched: " + gameObject.name);
        transform.position = new Vector3(0, 2, 0);
    }
}
