/*
 * Holds num, a checkpoint's index; the host's stages number them 0 to 2.
 */
using System;
using UnityEngine;
[Serializable]
public class resetPoint : MonoBehaviour
{
    public int num;
}
