/*
 * Holds val, a coin trigger's worth; the host's stages set it to 10.
 */
using System;
using UnityEngine;
[Serializable]
public class coin : MonoBehaviour
{
    public int val;
}
