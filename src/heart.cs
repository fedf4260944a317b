/*
 * Holds val, a heart trigger's worth; the host's stages set it to 1.
 */
using System;
using UnityEngine;
[Serializable]
public class heart : MonoBehaviour
{
    public int val;
}
