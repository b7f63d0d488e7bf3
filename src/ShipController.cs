/*
 * Two control paths meet in FixedUpdate. ControlChanged turns an analog input vector into shared
 * drive, brake and rear-steer values, while the move and turret methods, called each frame by the
 * input scripts, set per-side speeds or rotate the turret object. Only an object tagged PlayerTank
 * applies these values to its wheels. FixedUpdate also records whether both middle wheels spin
 * backward, and moveLeft and moveRight read that flag.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tank drive: FixedUpdate drives all six wheels from t_speed and t_brake set in ControlChanged,
/// adding speedLeft to the left wheels and speedRight to the right, as the move methods set them.
/// </summary>
public class ShipController : MonoBehaviour {

    public WheelCollider leftFront;
    public WheelCollider leftMiddle;
    public WheelCollider leftBack;
    public WheelCollider rightFront;
    public WheelCollider rightMiddle;
    public WheelCollider rightBack;

    public GameObject toFollow;

    const float steerTorque = 1.0f;
    const float steerBiasHigh = 1.05f;
    const float steerBiasLow = 1.0f;

    public float forwardTorque = 500;
    float backwardTorque = 40;
    const float tireDispTorque = 10.0f;

    public float turretTorque = 0.5f;

    private float speedLeft = 0.0f;
    private float speedRight = 0.0f;

    const float speedMax = 70.0f;
    float t_speed = 0;
    float t_brake = 0;
    public float t_speed_max = 10;
    public float t_streerAngle = 10;
    const float chainBias = 0.1f;
    bool backward;

    // Use this for initialization
    void Start()
    {
        // A centre of mass 1.8 units below the origin keeps the body low, so it is harder to tip.
        rigidbody.centerOfMass = new Vector3(0, -1.8f, 0);
        // Reverse torque is two thirds of forward torque, e.g. 500 gives about 333.3.
        backwardTorque = forwardTorque * 2 / 3;
        speedLeft = speedRight = 0;
        backward = false;

    }
    public void setIdle()
    {
        speedLeft = speedRight = 0;
    }
    /// <summary>
    /// Both sides take the larger of the two speeds, e.g. -500 and 577.5 both become 577.5.
    /// </summary>
    public void setIdleRotation()
    {
        if (speedLeft > speedRight)
        {
            speedRight = speedLeft;
        }
        else
        {
            speedLeft = speedRight;
        }
    }

    /// <summary>
    /// Turns the hull toward the turret's heading. The hull yaw minus the turret yaw is wrapped
    /// into the range -180 to 180 and compared with zero, because turretAngle is cleared. Within 5
    /// degrees the tank drives forward; otherwise it spins in place. For a hull at 350 and a turret
    /// at 10, the difference of 340 wraps to -20, so the left side gets +525 and the right side
    /// -500.
    /// </summary>
    public void followTurret()
    {
        float myAngle = (transform.rotation.eulerAngles.y + 360 )%360;
        float turretAngle = (toFollow.transform.rotation.eulerAngles.y + 360) % 360;

        myAngle -= turretAngle;
        turretAngle -= turretAngle;

        if (myAngle < -180) myAngle += 360;
        if (myAngle > 180) myAngle -= 360;

        if (turretAngle + 5 > Math.Abs(myAngle))
        {
            moveForward();
        }
        else if (myAngle > turretAngle)
        {
            speedLeft = -forwardTorque * steerTorque * steerBiasLow;
            // The driven side gets an extra 10 percent: 500 × 1.05 × 1.1 = 577.5, against -500 on
            // the other side.
            speedRight = forwardTorque * steerTorque * steerBiasHigh*(1.0f+steerBiasLow*chainBias);
        }
        else if (myAngle < turretAngle)
        {
            speedLeft = forwardTorque * steerTorque * steerBiasHigh;
            speedRight = -forwardTorque * steerTorque *  steerBiasLow;
        }
    }
    public void moveForward()
    {
        speedLeft = forwardTorque;
        speedRight = forwardTorque;
    }
    public void moveBackward()
    {
        speedLeft = - backwardTorque;
        speedRight = - backwardTorque;
    }
    public void moveLeft()
    {
        // The backward flag set in FixedUpdate swaps the side signs from the forward case.
        if (!backward)
        {
            speedLeft = -forwardTorque * steerTorque * steerBiasLow;
            speedRight = forwardTorque * steerTorque * steerBiasHigh * (1.0f + steerBiasLow * chainBias);	
        }
        else
        {
            speedLeft = forwardTorque * steerTorque * steerBiasLow;
            speedRight = - forwardTorque * steerTorque * steerBiasHigh * (1.0f + steerBiasLow * chainBias);
        }
    }
    public void moveRight()
    {
        if (!backward)
        {
            speedLeft = forwardTorque * steerTorque * steerBiasHigh;
            speedRight = -forwardTorque * steerTorque * steerBiasLow;
        }
        else
        {
            speedLeft = - forwardTorque * steerTorque * steerBiasHigh;
            speedRight = forwardTorque * steerTorque * steerBiasLow;
        }
    }
    public void turnTurretLeft()
    {
        // Each call rotates the turret object by a fixed turretTorque degrees about Y, so the turn
        // rate depends on how often it is called.
        toFollow.transform.Rotate(new Vector3(0, -turretTorque, 0));
    }
    public void turnTurretRight()
    {
        toFollow.transform.Rotate(new Vector3(0, turretTorque, 0));
    }


    public void turnTurretLeft(float factor)
    {
        toFollow.transform.Rotate(new Vector3(0, -turretTorque * factor, 0));
    }
    public void turnTurretRight(float factor)
    {
        toFollow.transform.Rotate(new Vector3(0, turretTorque * factor, 0));
    }

    void LateUpdate()
    {
    }

   public void fireRocket()
   {
       StartCoroutine(fireRocketCoroutine());
   }

    IEnumerator fireRocketCoroutine()
    {
		yield return null;
    }
	public void fireGuidedRocket()
	{

		if (gameObject.CompareTag("PlayerTank") && Methods.isSoundEnabled) {
			gameObject.GetComponent<AudioSource>().Play();

		}
		
	}

    /// <summary>
    /// Converts input into t_speed and t_brake for FixedUpdate. change.y scales forwardTorque, and
    /// brake torque is applied only when the input opposes the current spin of leftMiddle. With an
    /// rpm of 5, change.y of -0.5 and forwardTorque of 500, t_speed is -250 and t_brake is 250.
    /// </summary>
    public void ControlChanged(Vector3 change)
    {
        t_speed = change.y * forwardTorque;

        if (leftMiddle.rpm > 0)
        {
            if (change.y < 0)
            {
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            }
            else
            {
                t_brake = 0;
            }
        }
        else if (leftMiddle.rpm < 0)
        {
            if (change.y > 0)
            {
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            }
            else
            {
                t_brake = 0;
            }
        }
        else
        {
            t_brake = 0;
        }

        // A dead zone of 0.3 keeps the rear wheels straight. Past it they steer opposite to
        // change.x, e.g. 0.5 gives -5 degrees with t_streerAngle at 10.
        if (change.x > 0.3 || change.x < -0.3f)
        {
            leftBack.steerAngle = change.x * -t_streerAngle;
            rightBack.steerAngle = change.x * -t_streerAngle;
        }
        else
        {
            leftBack.steerAngle = 0;
            rightBack.steerAngle = 0;
        }

        // Drive torque is cut at the rpm cap: forward at t_speed_max, reverse at half of it, e.g.
        // 10 and -5.
        if (leftMiddle.rpm >= t_speed_max)
        {
            t_speed = 0;
        }
        else if (leftMiddle.rpm <= -(t_speed_max / 2))
        {
            t_speed = 0;
        }
    }

    void FixedUpdate()
    {
        if (CompareTag("PlayerTank"))
        {
            // Above 70 rpm on either middle wheel, the side speeds halve each physics step. The
            // halving compounds because the fields keep their values, so 500 becomes 250 and then
            // 125, until a move method sets them again.
            if ((Mathf.Abs(rightMiddle.rpm) > speedMax) || (Mathf.Abs(leftMiddle.rpm) > speedMax))
            {
                speedLeft /= 2;
                speedRight /= 2;
            }

            leftFront.motorTorque = t_speed + speedLeft;
            leftMiddle.motorTorque = t_speed + speedLeft;
            leftBack.motorTorque = t_speed + speedLeft;
            rightFront.motorTorque = t_speed + speedRight;
            rightMiddle.motorTorque = t_speed + speedRight;
            rightBack.motorTorque = t_speed + speedRight;

            leftFront.brakeTorque = t_brake;
            leftMiddle.brakeTorque = t_brake;
            leftBack.brakeTorque = t_brake;
            rightFront.brakeTorque = t_brake;
            rightMiddle.brakeTorque = t_brake;
            rightBack.brakeTorque = t_brake;



            // Recomputed each step: the flag is true only when both middle wheels turn below -2
            // rpm.
            backward = false;
            if (rightMiddle.rpm < -2 && leftMiddle.rpm < -2)
            {
                backward = true;
            }
        }
    }
}
