// Starts the gameplay scene and taps each button named on the command line, printing the car and the game after each.
using System;
using UnityEngine;

// Making the scene resets the coins, the time scale and the held buttons, and sends Start to every
// object.
var scene = new Scene();
var main = scene.main;
var car = main.vController;
var vehicle = main.vehicle;
foreach( var name in args ) {
	// Tap looks the name up in the button dictionary, so an unknown name would throw instead of
	// being skipped.
	if( !scene.buttons.ContainsKey( name ) ) { Console.WriteLine( $"no such button: {name}" ); continue; }
	scene.Tap( name );
	Console.WriteLine( $"{name}: speed {car.speed:0.0} km/h, gear {car.gear}, heading {car.transform.localEulerAngles.y:0.0}, fuel {car.fuel:0.00}, ESP {car.esp}, headlights {vehicle.headlights}, turn signal {vehicle.blink}, hazards {vehicle.hazards}, horn {vehicle.horn.isPlaying}, wipers {vehicle.wipers.activeSelf}, camera {main.main_camera.current}, paused {Time.timeScale == 0f}, coins {Level.GetCoins()}, level {Application.loadedLevelName}" );
}
