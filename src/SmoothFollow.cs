using UnityEngine;

/// <summary>
/// Keeps the camera on the target's x and z while holding its own current height, then aims at the
/// target.
/// </summary>
public class SmoothFollow : MonoBehaviour {

    // The target we are following
    public Transform target;

    public float X = 0;
    public float Y = 0;
    // The distance in the x-z plane to the target
    public float distance = 10.0f;
    // the height we want the camera to be above the target
    public float height = 5.0f;

    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;


    public void SetTarget(Transform target_)
    {
        target = target_;
        // The camera jumps straight to the new target's x and z at its own height, so it does not
        // sweep across the scene.
        transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
    }
    // ***** all Cameras must follow the Character, thus they are called after all Character movement is finalised *****

    void LateUpdate()
    {
        // Nothing runs until a target has been assigned.
        if (!target)
            return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y + X;
            // The wanted angle and height and the current rotation are calculated but not applied
            // by the code below.
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;


            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Move the camera onto the target's position
            transform.position = target.position;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);

    }
}
