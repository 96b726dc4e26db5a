/*
 * Switches the car's lamp groups, horn and wipers, and adds up crash damage. Every lamp group is
 * switched as a whole through Turn. The headlight state steps through off, low and high, with low
 * lighting the head lamps and high lighting the head and high lamps. Each Update advances a blink
 * clock, so the signals and hazards only blink while frames run.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {

	public VehicleLight[] stop_lights;
	public VehicleLight[] rear_lights;	// reverse
	public VehicleLight[] head_lights;
	public VehicleLight[] high_lights;
	public VehicleLight[] blink_left;
	public VehicleLight[] blink_right;
	public AudioSource horn;
	public GameObject wipers;			// wipers' animation

	[HideInInspector] public int blink;	// -1 left, 0 off, 1 right
	[HideInInspector] public bool hazards;
	[HideInInspector] public int headlights;	// 0 off, 1 low, 2 high
	[HideInInspector] public float damage;
	private float blink_time;

	private void Turn( VehicleLight[] lights, bool on )
	{
		foreach( VehicleLight light in lights ) light.TurnLight( on );
	}

	public void StopLights( bool on ) { Turn( stop_lights, on ); }
	public void RearLights( bool on ) { Turn( rear_lights, on ); }
	public void Hazards() { hazards = !hazards; }
	public void Horn( bool on ) { if( on ) horn.Play(); else horn.Stop(); }
	public void WiperSwitch() { wipers.SetActive( !wipers.activeSelf ); }

	public int HeadlightSwitch()
	{
		// Steps 0 to 1 to 2 and back to 0.
		headlights = ( headlights + 1 ) % 3;
		Turn( head_lights, headlights > 0 );
		Turn( high_lights, headlights == 2 );
		return headlights;
	}

	private void Update()
	{
		// half a second on, half a second off
		blink_time += Time.deltaTime;
		// Lamps are on for the first half of each second: at 0.02 s a frame, that is 25 frames on
		// and 25 off. The clock never resets, so a signal switched on mid-second can begin in its
		// dark half.
		bool on = blink_time % 1f < 0.5f;
		Turn( blink_left, on && ( hazards || blink == -1 ) );
		Turn( blink_right, on && ( hazards || blink == 1 ) );
	}

	private void OnCollisionEnter( Collision collision )
	{
		// A hit at relative velocity (3, 4, 0) adds 5.
		damage += collision.relativeVelocity.magnitude;
	}
}
