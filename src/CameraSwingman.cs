using System;
using UnityEngine;
/// <summary>
/// The stage camera: it stays behind the player car at a fixed distance and height, turned round
/// the car by angleAdjust degrees (180 while reversing) and raised by heightAdjust (in water).
/// </summary>
[Serializable]
public class CameraSwingman : MonoBehaviour
{
    public static float angleAdjust;
    public static float heightAdjust;
    public float distance = 6f;
    public float height = 2.5f;

    public virtual void Update()
    {
        GameObject car = GameObject.FindGameObjectWithTag("playerCar");
        if (car == null)
            return;
        transform.rotation = car.transform.rotation * Quaternion.AngleAxis(angleAdjust, Vector3.up);
        transform.position = car.transform.position + transform.rotation * new Vector3(0, height + heightAdjust, -distance);
    }
}
