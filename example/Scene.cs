// The host's part of the gameplay scene, as Unity and NGUI would do it: makes and joins its objects, runs its frames, delivers touches.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the car, lights, cameras, panels, buttons and speed sign, then sends Start to every
/// object. Frames and Press stand in for engine frames and touches.
/// </summary>
public class Scene {
	public MainGameplay main;
	public Dictionary<string, InputController> buttons = new();
	public LimitSpeedCountry sign;
	List<GameObject> objects = new();

	/// <summary>
	/// Every object goes into objects so that it gets Start and Update. With the stub's
	/// SendMessage, inactive objects still receive both.
	/// </summary>
	GameObject Add( bool active = true ) { var o = new GameObject(); o.SetActive( active ); objects.Add( o ); return o; }

	VehicleLight[] Lights( int count ) => Enumerable.Range( 0, count ).Select( i => {
		var o = Add();
		var light = o.AddComponent<VehicleLight>();
		light.matOn = new Material();
		// Each lamp starts showing matOff, so it begins dark. Lamps are counted as lit by
		// comparing the renderer's material with matOn.
		light.matOff = o.AddComponent<MeshRenderer>().material = new Material();
		return light;
	} ).ToArray();

	public Scene() {
		// Time scale, coins and the press state are static and outlive a Scene, so they are reset
		// here, or one run's pause or coins would carry into the next.
		Time.timeScale = 1f;
		Level.SetCoins( 0 );
		InputController.RestartPressed();
		var car = Add();
		var vehicle = car.AddComponent<Vehicle>();
		vehicle.stop_lights = Lights( 2 );
		vehicle.rear_lights = Lights( 2 );
		vehicle.head_lights = Lights( 2 );
		vehicle.high_lights = Lights( 2 );
		vehicle.blink_left = Lights( 1 );
		vehicle.blink_right = Lights( 1 );
		vehicle.horn = car.AddComponent<AudioSource>();
		vehicle.wipers = Add( false );
		main = Add().AddComponent<MainGameplay>();
		main.vehicle = vehicle;
		main.vController = car.AddComponent<VehicleController>();
		main.main_camera = Add().AddComponent<CameraController>();
		// Only camera 0 starts active, matching current = 0.
		main.main_camera.cameras = new[] { Add(), Add( false ), Add( false ) };
		main.Panel_Pause = Add( false );
		main.Panel_WinFail = Add( false );
		main.Panel_Fuel = Add( false );
		main.Panel_Repair = Add( false );
		// All buttons share one gear knob and one light switcher. The knob starts at height 0.32.
		var knob = new Transform { position = new Vector3( 0f, 0.32f, 0f ) };
		var switcher = new Transform();
		// Makes one button per public instance bool field of InputController, with that field set
		// to true, keyed by the field's name (for example "accelerate"). A new bool field
		// therefore adds a button.
		foreach( var flag in typeof( InputController ).GetFields().Where( f => f.FieldType == typeof( bool ) && !f.IsStatic ) ) {
			var button = Add().AddComponent<InputController>();
			flag.SetValue( button, true );
			button.main = main;
			button.gear_knob = knob;
			button.switcher = switcher;
			buttons[flag.Name] = button;
		}
		var zone = Add();
		zone.AddComponent<Collider>();
		sign = zone.AddComponent<LimitSpeedCountry>();
		sign.eu_obj = Add();
		sign.us_obj = Add();
		sign.us_limit = 55;
		// Walks a copy of the list, so objects added while Start runs don't alter the loop.
		foreach( var o in objects.ToArray() ) o.SendMessage( "Start" );
	}

	/// <summary>
	/// At time scale 1, each frame is 0.02 s, so 50 frames make one second. While paused, frames
	/// pass with no time.
	/// </summary>
	public void Frames( int n ) {
		for( int i = 0; i < n; i++ )
			foreach( var o in objects ) o.SendMessage( "Update" );
	}

	public void Press( string button, bool down, int touch = 0 ) {
		// Set before sending, so the button sees which finger is pressing.
		UICamera.currentTouchID = touch;
		buttons[button].gameObject.SendMessage( "OnPress", down );
	}

	/// <summary>
	/// Holds the button down for one second of frames before releasing it.
	/// </summary>
	public void Tap( string button ) {
		Press( button, true );
		Frames( 50 );
		Press( button, false );
	}
}
