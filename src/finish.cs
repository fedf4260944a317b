/*
 * Starts the gameplay controller's finish coroutine when the player's car enters this trigger,
 * unless the run has already failed.
 */
using System;
using UnityEngine;
[Serializable]
public class finish : MonoBehaviour
{
    public gameplayControl controlScript;
    public finish()
    {
    }

    public  virtual void Start()
    {
        controlScript = ((gameplayControl)GameObject.Find("GENERAL").GetComponent(typeof(gameplayControl)));
    }

    public  virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerCar" && !gameplayControl.FAIL)
            StartCoroutine(controlScript.finish());
    }
}
