/*
 * Each test builds only the game objects and components it checks, through the shared helpers or
 * by hand, then advances the engine with Engine.Frame or Engine.Run and asserts on the resulting
 * component state. Input is set directly through Input.heldKeys, Input.touches and the mouse
 * fields before each frame. The tank, track speeds and turret angle are read through the shared
 * fields tank and sounds. Tank() must therefore run before Speed, TurretAngle or anything that
 * uses tank, and Sounds() before any sound assertion.
 */
using UnityEngine;
using Xunit;
using static Scenes;

// The tank, its controls, sounds, camera, hint arrows and effects, each on the few objects it needs.
public class TankTests : EngineTest
{
	ShipController tank;
	Tank3DSoundManager sounds;

	/// <summary>
	/// Builds a tank on one body with a Rigidbody, an AudioSource and six separate WheelColliders.
	/// The turret is a separate object whose yaw TurretAngle reads.
	/// </summary>
	void Tank()
	{
		var body = new GameObject("Tank") { tag = "PlayerTank" };
		body.AddComponent<Rigidbody>();
		body.AddComponent<AudioSource>();
		tank = body.AddComponent<ShipController>();
		tank.leftFront = body.AddComponent<WheelCollider>();
		tank.leftMiddle = body.AddComponent<WheelCollider>();
		tank.leftBack = body.AddComponent<WheelCollider>();
		tank.rightFront = body.AddComponent<WheelCollider>();
		tank.rightMiddle = body.AddComponent<WheelCollider>();
		tank.rightBack = body.AddComponent<WheelCollider>();
		tank.toFollow = new GameObject("turret");
	}

	void Sounds()
	{
		sounds = Make<Tank3DSoundManager>("sounds");
		sounds.TurretFire = Make<AudioSource>("TurretFire");
		sounds.TankFire = Make<AudioSource>("TankFire");
		sounds.HitExplosion = Make<AudioSource>("HitExplosion");
		sounds.Garage = Make<AudioSource>("Garage");
		sounds.TankMove = Make<AudioSource>("TankMove");
		sounds.Purchase = Make<AudioSource>("Purchase");
	}

	/// <summary>
	/// The cast unboxes the field value, so it throws if the named field does not hold a float.
	/// </summary>
	float Speed(string tread)
	{
		return (float)Field(tank, tread);
	}

	/// <summary>
	/// Maps the turret yaw into (-180, 180]. For example, 359.5 becomes -0.5, so small left turns
	/// read as negative.
	/// </summary>
	float TurretAngle()
	{
		float y = tank.toFollow.transform.eulerAngles.y;
		return y > 180 ? y - 360 : y;
	}

	static Touch Finger(int id, TouchPhase phase, float x, float y)
	{
		return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };
	}

	[Fact]
	public void TankDrivesItsSixWheelsAndTurnsItsTurret()
	{
		Tank();
		Engine.Frame();
		// The first frame has set the centre of mass to -1.8 on y.
		Assert.Equal(-1.8f, tank.rigidbody.centerOfMass.y);
		tank.leftMiddle.rpm = 3;
		// Only the last ControlChanged counts. After the frame, every wheel has 250 torque and no
		// brake from the 0.5 push at rpm 0.
		tank.ControlChanged(new Vector3(0, -0.5f, 0));
		tank.leftMiddle.rpm = 0;
		tank.ControlChanged(new Vector3(0, 0.5f, 0));
		Engine.Frame();
		foreach (WheelCollider wheel in new[] { tank.leftFront, tank.leftMiddle, tank.leftBack, tank.rightFront, tank.rightMiddle, tank.rightBack })
		{
			Assert.Equal(250, wheel.motorTorque);
			Assert.Equal(0, wheel.brakeTorque);
		}
		tank.moveBackward();
		Assert.Equal(-333.33f, Speed("speedLeft"), 2);
		tank.toFollow.transform.eulerAngles = new Vector3(0, 90, 0);
		tank.followTurret();
		// With the turret at 90 degrees, followTurret drives the two tracks in opposite directions
		// to turn the hull towards it.
		Assert.Equal(525, Speed("speedLeft"), 2);
		Assert.Equal(-500, Speed("speedRight"), 2);
		Engine.Frame();
		// 775 and -250 are each 250 above the track speeds of 525 and -500.
		Assert.Equal(775, tank.leftBack.motorTorque, 2);
		Assert.Equal(-250, tank.rightBack.motorTorque, 2);
		tank.turnTurretRight();
		// Each turnTurretRight call adds 0.5 degrees to the 90 set above.
		Assert.Equal(90.5f, TurretAngle(), 2);
		tank.fireGuidedRocket();
		Assert.True(tank.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// A push of 0.5 gives 250 torque. Brake torque is applied only when the push opposes the spin,
	/// as in rows one and three. At rpm 10 forward or -5 backward, the motor gets no torque at all.
	/// </summary>
	[Theory]
	[InlineData(3, -0.5f, -250, 250)]
	[InlineData(3, 0.5f, 250, 0)]
	[InlineData(-3, 0.5f, 250, 250)]
	[InlineData(10, 0.5f, 0, 0)]
	[InlineData(-5, -0.5f, 0, 0)]
	public void BrakeOnlyAgainstTheSpinAndNoTorquePastTheRpmLimits(float rpm, float push, float torque, float brake)
	{
		Tank();
		tank.leftMiddle.rpm = rpm;
		tank.ControlChanged(new Vector3(0, push, 0));
		Engine.Frame();
		Assert.Equal(torque, tank.rightBack.motorTorque, 2);
		Assert.Equal(brake, tank.rightBack.brakeTorque, 2);
	}

	/// <summary>
	/// A side push of 0.2 is inside the dead zone and leaves the wheels straight. A push of -0.5
	/// turns both rear wheels to 5 degrees, opposite in sign to the push.
	/// </summary>
	[Theory]
	[InlineData(0.2f, 0)]
	[InlineData(-0.5f, 5)]
	public void RearWheelsSteerOnlyOutsideTheDeadZone(float side, float angle)
	{
		Tank();
		tank.ControlChanged(new Vector3(side, 0, 0));
		Assert.Equal(angle, tank.leftBack.steerAngle, 2);
		Assert.Equal(angle, tank.rightBack.steerAngle, 2);
	}

	[Fact]
	public void KeyboardDrivesTurnsTheTurretAndFires()
	{
		Tank();
		var keyboard = Make<KeyBoardController>("keyboard");
		keyboard.Tank = tank;
		// The shake is checked on the object tagged cameraholder, so it must exist before Space is
		// pressed.
		Transform camera = new GameObject("camera") { tag = "cameraholder" }.AddComponent<CameraEffects>().transform;
		Input.heldKeys.Add(KeyCode.UpArrow);
		Engine.Frame();
		Assert.Equal(500, Speed("speedLeft"));
		Input.heldKeys.Clear();
		Engine.Frame();
		Assert.Equal(0, Speed("speedLeft"));
		Input.heldKeys.Add(KeyCode.A);
		Engine.Frame();
		// One frame of A turns the turret 0.5 degrees left.
		Assert.Equal(-0.5f, TurretAngle(), 2);
		Input.heldKeys.Add(KeyCode.Space);
		Engine.Frame();
		Assert.NotEqual(0, camera.position.magnitude);
		Input.heldKeys.Clear();
		// After a second without keys, the camera has settled back at the origin.
		Engine.Run(1);
		Assert.Equal(0, camera.position.magnitude);
	}

	[Fact]
	public void SingleJoystickDragDrivesTheTankAndASecondFingerTheTurret()
	{
		Tank();
		Sounds();
		var stick = Make<CNJoystick>("joystick");
		// With centre 100,100 and radius 50, a finger at 150,100 or 100,150 is a full deflection
		// right or up.
		stick.center = new Vector2(100, 100);
		stick.radius = 50;
		var controller = Make<SingleJoyStickController>("controller");
		controller.Tank = tank;
		Input.touches.Add(Finger(0, TouchPhase.Began, 100, 100));
		Engine.Frame();
		Input.touches[0] = Finger(0, TouchPhase.Moved, 150, 100);
		Engine.Run(0.1f);
		// A sideways drag of the stick leaves the turret unchanged.
		Assert.Equal(0, TurretAngle(), 2);
		Input.touches[0] = Finger(0, TouchPhase.Moved, 100, 150);
		Input.touches.Add(Finger(1, TouchPhase.Began, 500, 300));
		Engine.Frame();
		// A 240 px drag by the second finger turns the turret by 0.5 degrees.
		Input.touches[1] = Finger(1, TouchPhase.Moved, 740, 300);
		Engine.Run(0.1f);
		Assert.Equal(500, tank.leftFront.motorTorque);
		Assert.True(sounds.TankMove.isPlaying);
		Assert.Equal(0.5f, TurretAngle(), 2);
		Input.touches.RemoveAt(1);
		Engine.Frame();
		Input.touches.Add(Finger(2, TouchPhase.Began, 500, 300));
		Engine.Frame();
		Input.touches[1] = Finger(2, TouchPhase.Moved, 740, 300);
		Engine.Frame();
		// The new finger's drag is measured from its own start point, so the turret adds another
		// 0.5 instead of jumping.
		Assert.Equal(1, TurretAngle(), 2);
	}

	[Fact]
	public void InTheEditorTheMouseDragsTheTurret()
	{
		// The platform is set first, before any component is made.
		Application.platform = RuntimePlatform.WindowsEditor;
		Tank();
		Sounds();
		Make<CNJoystick>("joystick");
		Make<SingleJoyStickController>("controller").Tank = tank;
		Input.mouseHeld = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(-240, 0, 0);
		Engine.Frame();
		// A mouse drag of 240 px to the left gives -0.5 degrees, matching the touch scale.
		Assert.Equal(-0.5f, TurretAngle(), 2);
	}

	[Fact]
	public void DoubleJoystickTurnsTheTurretAndDrivesUnlessTouchedLightly()
	{
		Tank();
		var controller = Make<DoubleJoyStickController>("controller");
		controller.Tank = tank;
		controller.TankControlJoyStick = Make<UMJDemo_Joystick>("hull");
		controller.TankControlJoyStick.center = new Vector2(100, 100);
		controller.TurretControlJoyStick = Make<UMJDemo_Joystick>("turretStick");
		controller.TurretControlJoyStick.center = new Vector2(800, 100);
		// The hull finger is 70 px above its stick centre and drives forward. The turret finger is
		// 60 px to the right of its centre.
		Input.touches.Add(Finger(0, TouchPhase.Began, 100, 170));
		Input.touches.Add(Finger(1, TouchPhase.Began, 860, 100));
		Engine.Run(0.1f);
		Assert.Equal(500, Speed("speedLeft"));
		Assert.True(TurretAngle() > 0);
		Input.touches[0] = Finger(0, TouchPhase.Moved, 100, 110);
		Engine.Run(0.1f);
		// At only 10 px from the centre, the hull stick no longer drives.
		Assert.Equal(0, Speed("speedLeft"));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOnButStopAlways()
	{
		Sounds();
		Engine.Frame();
		sounds.Play(Tank3DSoundManager.Sound.TurretFire);
		sounds.Play(Tank3DSoundManager.Sound.TankMove);
		// Playing a sound that is already playing does not start it again, so its playCount stays
		// 1.
		sounds.Play(Tank3DSoundManager.Sound.TankMove);
		sounds.Play(Tank3DSoundManager.Sound.Garage);
		Assert.Equal(1, sounds.TurretFire.playCount);
		Assert.Equal(1, sounds.TankMove.playCount);
		Engine.Run(0.6f);
		// By 0.6 s Garage has played once, and by 3.6 s it has played a second time.
		Assert.Equal(1, sounds.Garage.playCount);
		Engine.Run(3);
		Assert.Equal(2, sounds.Garage.playCount);
		// With SoundOff set to 1, Play does nothing, but Stop still stops the sound.
		PlayerPrefs.SetInt("SoundOff", 1);
		sounds.Play(Tank3DSoundManager.Sound.TurretFire);
		Assert.Equal(1, sounds.TurretFire.playCount);
		sounds.Stop(Tank3DSoundManager.Sound.TankMove);
		Assert.False(sounds.TankMove.isPlaying);
	}

	[Fact]
	public void CameraEasesBehindAndAboveItsTargetAndLooksAtIt()
	{
		var follow = Make<SmoothFollow>("camera");
		follow.target = new GameObject("target").transform;
		follow.target.position = new Vector3(0, 2, 0);
		follow.target.eulerAngles = new Vector3(0, 90, 0);
		Engine.Run(5);
		// The target faces +x, so the camera settles 9 units behind it along -x, at height 1.5.
		Assert.True(Vector3.Distance(follow.transform.position, new Vector3(-9, 1.5f, 0)) < 0.1f);
		Vector3 look = follow.transform.rotation * Vector3.forward;
		Assert.True(look.x > 0.99f);
	}

	[Fact]
	public void ArrowsAppearOneByOneThenHideAndAllShowWhenDisabled()
	{
		var holder = new GameObject("hint");
		// The holder is inactive while the animator is set up, so Arrows and the rate are in place
		// when it is enabled.
		holder.SetActive(false);
		var animator = holder.AddComponent<Tank3DAnimator>();
		animator.Arrows = new[] { new GameObject("a1").transform, new GameObject("a2").transform };
		// At 4 arrows a second, each arrow step takes 0.25 s. By 0.3 s only the first arrow shows,
		// and by 0.8 s it is hidden again.
		animator.ArrowsPerSecond = 4;
		holder.SetActive(true);
		Assert.False(animator.Arrows[0].gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.True(animator.Arrows[0].gameObject.activeSelf);
		Assert.False(animator.Arrows[1].gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.False(animator.Arrows[0].gameObject.activeSelf);
		animator.enabled = false;
		Assert.True(animator.Arrows[0].gameObject.activeSelf && animator.Arrows[1].gameObject.activeSelf);
	}

	[Fact]
	public void BulletSpinsAndIsRecycledAfterItsLifeTime()
	{
		var bullet = Make<DestroyBullet>("bullet");
		bullet.playAnim();
		Engine.Frame();
		// Bullets are recycled by deactivation rather than destruction, after a life between 0.9
		// and 1.1 s.
		Assert.NotEqual(0, bullet.transform.eulerAngles.z);
		Engine.Run(0.9f);
		Assert.True(bullet.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(bullet.gameObject.activeSelf);
	}

	[Fact]
	public void SmokeStopsEmittingAndIsSetToDestroy()
	{
		var smoke = Make<SmokeScript>("smoke");
		var emitter = smoke.gameObject.AddComponent<ParticleEmitter>();
		var particles = smoke.gameObject.AddComponent<ParticleAnimator>();
		// Emission stops between 0.4 and 0.6 s, and autodestruct is then set on the animator.
		Engine.Run(0.4f);
		Assert.True(emitter.emit);
		Engine.Run(0.2f);
		Assert.False(emitter.emit);
		Assert.True(particles.autodestruct);
	}

	[Fact]
	public void ExplosionIsDestroyedOneSecondAfterAwake()
	{
		var explosion = Make<explosionScript>("explosion");
		Engine.Run(0.9f);
		// The UnityEngine.Object bool conversion is false once the object has been destroyed.
		Assert.True(explosion.gameObject);
		Engine.Run(0.2f);
		Assert.False(explosion.gameObject);
		Assert.Null(GameObject.Find("explosion"));
	}
}
