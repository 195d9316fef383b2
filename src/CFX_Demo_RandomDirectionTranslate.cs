/*
 * Moves the object every frame along a direction fixed at start, with an optional extra drift from
 * Physics.gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public float speed = 30;
    public bool gravity = false;

    private Vector3 dir;

    private void Start()
    {
        dir = new Vector3(
            Random.Range(0f, 360f),
            Random.Range(0f, 360f),
            Random.Range(0f, 360f)
        ).normalized;

        // The three random values are all positive, so with the default forward axis dir becomes
        // (0, 0, z) with z between 0 and 1, and baseDir is then added.
        dir.Scale(axis);
        dir += baseDir;
    }

    private void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        // Adds a constant Physics.gravity displacement per second in the object's local space.
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
