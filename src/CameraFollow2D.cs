using UnityEngine;


/// <summary>
/// Camera rig that keeps one instance across scene loads and eases its follow point toward the
/// target each frame.
/// </summary>
public class CameraFollow2D : MonoBehaviour {
    public Transform target;
    private Transform cam;
    public static CameraFollow2D Instance;
    public static Vector3 startPos;
    static float targX;
    static float targY;
    static float targZ;
    static float followX;
    static float followY;
    static float followZ;
    static bool created = false;

	/// <summary>
	/// Awake runs before Start, so the follow values are seeded from this object's position even on
	/// a duplicate that Start will destroy.
	/// </summary>
	void Awake ()
	{
        startPos = this.transform.position;

        targX = startPos.x;
        targY = startPos.y;
        targZ = startPos.z;

        followX = targX;
        followY = targY;
        followZ = targZ;
    }

	// Use this for initialization
	void Start () {
        // The first instance to reach Start is kept and marked DontDestroyOnLoad; any later copy
        // destroys itself, so Instance stays on the first one.
        if (!created)
        {
            created = true;
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
            cam = this.transform;
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
		
	void LateUpdate () {
        if (target != null && cam != null)
        {
            // Each frame closes 2.6 * deltaTime of the remaining gap; at 60 fps that is about 4.3%
            // per frame.
            float dampFactor = Time.deltaTime * 2.6f;
            targX = target.position.x;
            // The follow point is aimed 1 unit above the target.
            targY = target.position.y + 1.0f;
            targZ = target.position.z;

            followX += (targX - followX) * dampFactor;
            followY += (targY - followY) * dampFactor;
            followZ += (targZ - followZ) * dampFactor;

            // cam is assigned only in the surviving instance's Start. The rig moves to the eased
            // follow point in x and y and keeps its start depth, as a 2D camera does.
            cam.transform.position = new Vector3(followX, followY, startPos.z);
            cam.transform.LookAt(target);
        }
	}

    public static void setCamPos()
    {
    }
}
