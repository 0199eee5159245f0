/*
 * Each Update copies targetTransform's position to this object, and its forward direction when
 * faceForward is set, through the transform cached in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;

    public void Start()
    {
        thisTransform = transform;
    }

    public void Update()
    {
        thisTransform.position = targetTransform.position;

        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }
}
