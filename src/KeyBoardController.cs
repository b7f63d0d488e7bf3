/*
 * Polls the keyboard each frame. Space shakes the camera and fires, A and D turn the turret while
 * held, and the arrow keys drive the tank.
 */
using UnityEngine;

public class KeyBoardController : MonoBehaviour {
public ShipController Tank;
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects>().fireShakeCamera();
            Tank.fireRocket();
        }
        if (Input.GetKey(KeyCode.A))
        {
            Tank.turnTurretLeft();
        }
        if (Input.GetKey(KeyCode.D))
        {
            Tank.turnTurretRight();
        }

        // Releasing any arrow idles the tank before the held-key checks run, so a still-held arrow
        // restores its speeds in the same frame. When several arrows are held, the last check
        // applied, left, wins.
        if(Input.GetKeyUp(KeyCode.UpArrow)
          || Input.GetKeyUp(KeyCode.DownArrow)
          || Input.GetKeyUp(KeyCode.LeftArrow)
          || Input.GetKeyUp(KeyCode.RightArrow))
        {
            Tank.setIdle();
        }
		if (Input.GetKey(KeyCode.UpArrow)) {
			Tank.moveForward();
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			Tank.moveBackward();
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			Tank.moveRight();
		}
		if (Input.GetKey(KeyCode.LeftArrow)) {
			Tank.moveLeft();
		}
	}
}
