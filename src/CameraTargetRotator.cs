/*
 * Every frame, turns the camera target about its vertical axis by an angle proportional to the
 * assigned rigidbody's current speed.
 */
using UnityEngine;

public class CameraTargetRotator : MonoBehaviour {

    public Rigidbody MyRigidBody;
    public Transform cameraTarget;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        RotateTarget();
	}

    private float GetSpeedRigidBody()
    {
        if (MyRigidBody)
        {
            return MyRigidBody.velocity.magnitude;
        }
        else
        {
            Debug.LogError( "CameraTargetRotator: rigidbody not seted in editor");
            return 0;
        }
    }

    private void RotateTarget()
    {
        float speed = GetSpeedRigidBody();
        // Speed becomes yaw at three degrees per unit: 10 units per second gives 30 degrees. A
        // missing rigidbody gives 0 and logs an error each frame.
        cameraTarget.transform.localEulerAngles = new Vector3(0, speed * 3, 0);
    }
}
