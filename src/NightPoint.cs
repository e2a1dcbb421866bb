/*
 * Each physics step, keeps this object at its target's x. It sets y from the z gap to the target,
 * halved and lowered by 1.5, and keeps its own z.
 */
using UnityEngine;

public class NightPoint : MonoBehaviour
{
    public Transform target;
    private Transform mainCamera;

    void Awake()
    {
        mainCamera = Camera.main.transform;
    }

    void FixedUpdate()
    {
        SetRightPosition();
    }

    public void SetRightPosition()
    {
        // For example, a target z of 5 and an own z of 1 give y = 0.5.
        float tempz = (target.position.z - transform.position.z) / 2f - 1.5f;
        transform.position = new Vector3(target.position.x, tempz, transform.position.z);
    }
}
