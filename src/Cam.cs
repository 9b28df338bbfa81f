/*
 * Follows target in one of two modes set by Switch. With Switch on, it smooth-damps toward the
 * target's pitch and yaw and sits behind it at up to distance, pulled closer where a
 * lineOfSightMask raycast hits; with it off, it copies the target's position and eases rotation
 * toward it in physics steps.
 */
using UnityEngine;

public class Cam : MonoBehaviour {
    public Transform target;
    public LayerMask lineOfSightMask = 0;
    public float smooth = .3f;
    public float distance = 5.0f;
    public float haight = 5.0f;
    public bool Switch;

    private float yVelocity = 0.0f;
    private float xVelocity = 0.0f;

	void Start (){
		smooth = .3f;
		distance = 8.0f;
		haight = 0.0f;

	}
void FixedUpdate(){
	if(!Switch){
transform.rotation=Quaternion.Lerp(transform.rotation, target.rotation, 0.1f);
	}
}

void Update () {
	if(Switch){
        float yRotation = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
        float xRotation = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x, ref xVelocity, smooth);
        Vector3 position = target.position;
        position += Quaternion.Euler(xRotation, yRotation, 0) * new Vector3(0, 0, -distance);
        transform.eulerAngles = new Vector3(xRotation, yRotation, 0);
        Vector3 directionVector = transform.rotation * -Vector3.forward;
        // Casting from the pivot backward along the view means an obstacle shortens the offset,
        // e.g. a hit 3 units away puts the camera 3 back instead of the 8 set in Start.
        float destination = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), directionVector);
        transform.position = target.position + new Vector3(0, haight, 0) + directionVector * destination;
        }
        else
        {
        transform.position=target.position;	
        }
    }

    float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        else
        {
            return distance;
        }
    }

}
