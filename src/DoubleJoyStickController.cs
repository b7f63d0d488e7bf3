/*
 * Maps two on-screen joysticks to ShipController calls each frame. One turns the turret once
 * pushed past the force and X thresholds. The other drives the tank, or sets it idle when barely
 * touched.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour {

    const float touchForce = 20.0f;
    const float touchX = 60.0f;
    const float touchY = 50.0f;
    const float touchForceTurret = 30.0f;
    const float touchXTurret = 30.0f;

    public UMJDemo_Joystick TankControlJoyStick;
    public UMJDemo_Joystick TurretControlJoyStick;

    public ShipController Tank;
    void Update()
    {
        if (TurretControlJoyStick.JSK_TouchForce > touchForceTurret)
        {
            if (TurretControlJoyStick.JSK_Direction.x > touchXTurret)
            {
                Tank.turnTurretRight();
            }
            else if (TurretControlJoyStick.JSK_Direction.x < -touchXTurret)
            {
                Tank.turnTurretLeft();
            }
        }
        // Turret input is read first, so the turret still turns while the drive stick is released.
        // This return then skips every drive check. Each move call sets both side speeds, so for a
        // direction of (70, 60) moveForward runs and then moveRight, and the later X call wins.
        if (TankControlJoyStick.JSK_TouchForce < touchForce)
        {
            Tank.setIdle();
            return;
        }
        if (TankControlJoyStick.JSK_Direction.y > touchY)
        {
            Tank.moveForward();
        }
        if (TankControlJoyStick.JSK_Direction.y < -touchY)
        {
            Tank.moveBackward();
        }
        if (TankControlJoyStick.JSK_Direction.x > touchX)
        {
            Tank.moveRight();
        }
        if (TankControlJoyStick.JSK_Direction.x < -touchX)
        {
            Tank.moveLeft();
        }
    }
}
