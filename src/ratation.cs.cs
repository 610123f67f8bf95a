/*
 * Spins its object about the world vertical axis, 30 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class ratation : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(0, 30 * Time.deltaTime, 0, Space.World);
    }
}
