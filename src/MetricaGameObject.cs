/*
 * Survives scene loads and puts its object back at the origin in the first Update after its y
 * leaves 0.
 */
using UnityEngine;

public class MetricaGameObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (transform.position.y != 0)
            Reset();
    }

    void Reset()
    {
        transform.position = new Vector3(0, 0, 0);
    }
}
