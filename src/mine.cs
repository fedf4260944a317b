using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class mine : MonoBehaviour
{
    /// <summary>
    /// Plays the mine's explosion, then removes the mine once it has shown.
    /// </summary>
    public virtual IEnumerator blowUp()
    {
        GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(1f);
        UnityEngine.Object.Destroy(gameObject);
    }
}
