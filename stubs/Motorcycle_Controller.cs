// Replacement for the motorcycle physics asset's controller: the pressed controls drive the bike's
// Rigidbody along +x, lean it around z and let it jump; a lean past 90 degrees is a crash.
using System;
using UnityEngine;

public class Motorcycle_Controller : MonoBehaviour
{
    public static Motorcycle_Controller Instance;

    bool isAccelerating;
    bool isBraking;
    bool isTorqLeft;
    bool isTorqRight;
    bool isOllie;
    float groundY;
    Rigidbody body;

    public void Accelerate(bool isPressed) { isAccelerating = isPressed; }
    public void Brake(bool isPressed) { isBraking = isPressed; }
    public void TorqLeft(bool isPressed) { isTorqLeft = isPressed; }
    public void TorqRight(bool isPressed) { isTorqRight = isPressed; }
    public void Ollie(bool isPressed) { isOllie = isPressed; }

    void Awake()
    {
        Instance = this;
        body = GetComponent<Rigidbody>();
        groundY = transform.position.y;
        if (!body)
        {
            Debug.LogError("Motorcycle_Controller: Rigidbody not found");
        }
    }

    void Update()
    {
        if (!body) return;
        float dt = Time.deltaTime;
        Vector3 v = body.velocity;

        if (isAccelerating) v.x = Math.Min(v.x + 5 * dt, 15);
        if (isBraking) v.x = Math.Max(v.x - 10 * dt, 0);

        // Back on the ground after a jump: land at the spawn height.
        Vector3 p = transform.position;
        bool isGrounded = p.y <= groundY;
        if (isGrounded && v.y <= 0)
        {
            v.y = 0;
            transform.position = new Vector3(p.x, groundY, p.z);
        }
        if (isOllie && isGrounded) v.y = 5;
        else if (!isGrounded) v.y -= 10 * dt;
        body.velocity = v;

        Vector3 angles = transform.eulerAngles;
        if (isTorqLeft) angles.z += 90 * dt;
        if (isTorqRight) angles.z -= 90 * dt;
        transform.eulerAngles = angles;

        if (Math.Abs(angles.z) > 90 && LevelCtrl.Instance)
        {
            LevelCtrl.Instance.LevelFail();
        }
    }
}
