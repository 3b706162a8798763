/*
 * Empty component; Start, Update and Main are virtual with no body.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
