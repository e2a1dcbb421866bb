/*
 * Smoothly follows the player, aiming one unit above them. While shooting, it shifts that target
 * one unit toward the side the player faces. Shooting mode is switched off here only after a 1.5
 * second delay, and only if the shoot pad is no longer held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform player;
    private PeoplePlayer basePlayer;
    public bool isShooting = false;
    public static CameraMove instance;
    private float speed = 2.5f;

    void Awake()
    {
        basePlayer = player.GetComponent<PeoplePlayer>();
        if (instance == null)
        {
            instance = this;
        }
    }

    void FixedUpdate()
    {
        Vector3 vec;
        if (!isShooting)
        {
            vec = player.position + new Vector3(0, 1, 0);
        }
        else
        {
            if (basePlayer.GetFaceRight())
            {
                vec = player.position + new Vector3(1, 1, 0);
            }
            else
            {
                vec = player.position + new Vector3(-1, 1, 0);
            }
        }
        // Lerping with deltaTime times 2.5 closes about 5% of the gap per step at the default 0.02
        // s fixed step, which gives an eased follow.
        transform.position = Vector3.Lerp(transform.position, vec, Time.deltaTime * speed);
    }

    public void ResetCameraLate()
    {
        StartCoroutine(CameraShootingReset());
    }

    IEnumerator CameraShootingReset()
    {
        yield return new WaitForSeconds(1.5f);
        // Skips the reset when a new press began during the wait, so the camera keeps its shooting
        // offset.
        if (OnShootStayPressed.instance.isDown == false)
        {
            instance.isShooting = false;
        }
    }
}
