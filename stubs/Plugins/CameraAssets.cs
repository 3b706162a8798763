// Stand-in for the engine's standard camera assets, written from their callers: FollowTransform
// keeps its object on targetTransform, ZoomCamera keeps its camera turned to origin.
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;

    void LateUpdate()
    {
        if (targetTransform) transform.position = targetTransform.position;
    }
}

public class ZoomCamera : MonoBehaviour
{
    public Transform origin;

    void LateUpdate()
    {
        if (origin) transform.LookAt(origin);
    }
}
