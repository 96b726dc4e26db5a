using UnityEngine;

public class VehicleController : MonoBehaviour {

	public float gas;			// 0..1
	public float brakeValue;	// 0..1
	public float steer;			// -1 left..1 right
	public int gear = 1;		// -1 reverse, 0 neutral, 1..gears forward
	public int gears = 5;
	public bool esp = true;
	public float tank = 50f;	// litres
	public float fuel = 50f;
	public float speed;			// km/h, below 0 in reverse

	// tuning
	public float top_speed = 180f;
	public float acceleration = 30f;	// km/h a second
	public float brake_force = 60f;		// km/h a second
	public float consumption = 0.1f;	// litres a second at full gas
	public float turn_rate = 2f;		// degrees a second for each km/h
	public float grip = 30f;			// degrees a second the tyres hold

	public void GearForward() { gear = 1; }
	public void GearReverse() { gear = -1; }
	public void ManualUp() { if( gear < gears ) gear++; }
	/// <summary>
	/// Goes down through neutral to reverse, never below -1. ManualUp stops at gears.
	/// </summary>
	public void ManualDown() { if( gear > -1 ) gear--; }

	private void Update()
	{
		float dt = Time.deltaTime;
		if( fuel > 0f )
		{
			// The target speed follows the gear: gear 2 of 5 gives 72 km/h, reverse -36, neutral
			// 0. With no gas nothing changes, and an empty tank stops driving but not braking.
			speed = Mathf.MoveTowards( speed, top_speed * gear / gears, acceleration * gas * dt );
			fuel = Mathf.MoveTowards( fuel, 0f, consumption * gas * dt );
		}
		// Brakes act after the drive in the same frame.
		speed = Mathf.MoveTowards( speed, 0f, brake_force * brakeValue * dt );

		// The turn grows with speed and flips in reverse, where speed is below 0.
		float turn = steer * speed * turn_rate * dt;
		// ESP caps the turn at grip × dt, which is 0.6 degrees a frame at 0.02 s.
		if( esp ) turn = Mathf.Clamp( turn, -grip * dt, grip * dt );
		transform.localEulerAngles += new Vector3( 0f, turn, 0f );
	}
}
