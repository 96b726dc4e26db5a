/*
 * Runs the game's scripts in a fresh Scene for each test, using only presses and frames. It then
 * checks the car, the lamps, the panels, the coins and the last request made to the social stub.
 * Scene's constructor resets the coins, the time scale and the presses. Other PlayerPrefs keys and
 * the stub's last request carry over between tests, so a test that reads them sets them first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	Scene s = new();
	MainGameplay main => s.main;
	VehicleController car => s.main.vController;
	Vehicle vehicle => s.main.vehicle;

	/// <summary>
	/// Compares by reference: a lamp counts as lit only if its renderer holds the same matOn
	/// object.
	/// </summary>
	static int Lit( VehicleLight[] lights ) => lights.Count( l => l.renderer.material == l.matOn );

	// taps the button, then again: its side (1 left, 2 right, 3 both) blinks half a second on, half off, then stays dark
	void Blinks( string button, int side ) {
		// Each call runs 50 frames and sums left lamps plus twice the right ones, giving 1 for
		// left, 2 for right and 3 for both. Twenty-five lit frames and 25 dark ones match the
		// half-second cycle.
		int[] Second() => Enumerable.Range( 0, 50 ).Select( i => { s.Frames( 1 ); return Lit( vehicle.blink_left ) + 2 * Lit( vehicle.blink_right ); } ).ToArray();
		s.Tap( button );
		var blinks = Second();
		Assert.True( blinks.Count( b => b == side ) == 25 && blinks.Count( b => b == 0 ) == 25 );
		s.Tap( button );
		Assert.Equal( 0, Second().Sum() );
	}

	[Fact]
	public void GasSpeedsUpWhileHeldAndTheDriveIsOn() {
		s.Tap( "accelerate" );
		// One second of held gas must pass 20 km/h and use fuel. Releasing the button must drop
		// gas back to 0.
		Assert.True( car.speed > 20f && car.fuel < car.tank );
		Assert.Equal( 0f, car.gas );
		// With the drive off, holding the gas must leave the speed exactly where it was.
		main.go = false;
		float speed = car.speed;
		s.Tap( "accelerate" );
		Assert.Equal( speed, car.speed );
	}

	[Fact]
	public void BrakeStopsTheCarWithStopLightsWhileHeld() {
		s.Tap( "accelerate" );
		s.Press( "brake", true );
		Assert.True( Lit( vehicle.stop_lights ) == 2 && InputController.CheckSomethingPressed() );
		s.Frames( 50 );
		Assert.Equal( 0f, car.speed );
		s.Press( "brake", false );
		Assert.False( Lit( vehicle.stop_lights ) > 0 || InputController.CheckSomethingPressed() );
		s.Press( "brake", true );
		// A new Scene must clear the brake press left hanging on the line before.
		new Scene();
		Assert.False( InputController.CheckSomethingPressed() );
	}

	[Fact]
	public void SteeringHoldsUntilThePressingFingerLetsGo() {
		s.Tap( "accelerate" );
		s.Press( "steer_left", true, 1 );
		// The release comes from finger 2 while finger 1 pressed, so the steering must stay held.
		s.Press( "steer_left", false, 2 );
		s.Frames( 10 );
		Assert.True( car.steer == -1f && car.transform.localEulerAngles.y < 0f );
		s.Press( "steer_left", false, 1 );
		s.Frames( 1 );
		Assert.Equal( 0f, car.steer );
		s.Press( "steer_right", true );
		s.Frames( 1 );
		Assert.Equal( 1f, car.steer );
	}

	[Fact]
	public void GearLeverTogglesReverseWithItsLightsAndKnob() {
		s.Tap( "gear" );
		s.Tap( "accelerate" );
		s.Frames( 200 );
		Assert.True( car.gear == -1 && Lit( vehicle.rear_lights ) == 2 && car.speed < 0f );
		// Reverse moves the knob from 0.32 to 0.15.
		Assert.Equal( 0.15, s.buttons["gear"].gear_knob.position.y, 0.001 );
		s.Tap( "gear" );
		Assert.True( car.gear == 1 && Lit( vehicle.rear_lights ) == 0 );
	}

	[Fact]
	public void ManualGearsStayWithinReverseAndFifthAndTheKnobSpringsBack() {
		// Six taps up from gear 1 stop at 5, and seven taps down stop at -1.
		for( int i = 0; i < 6; i++ ) s.Tap( "gear_up" );
		Assert.Equal( 5, car.gear );
		for( int i = 0; i < 7; i++ ) s.Tap( "gear_down" );
		Assert.Equal( -1, car.gear );
		Assert.Equal( 0.2, s.buttons["gear_down"].gear_knob.position.y, 0.011 );
	}

	[Fact]
	public void WithEspOffTheCarTurnsPastItsGrip() {
		s.Tap( "accelerate" );
		s.Press( "steer_right", true );
		s.Frames( 1 );
		// Measures one frame's yaw. With ESP on, it is capped at grip × dt = 0.6°. With ESP off,
		// it is speed × 2 × 0.02, which beats 1.5 × 0.6 = 0.9° above 22.5 km/h.
		float Turn() { float y = car.transform.localEulerAngles.y; s.Frames( 1 ); return car.transform.localEulerAngles.y - y; }
		float held = Turn();
		s.Press( "esp", true );
		Assert.True( !car.esp && Turn() > held * 1.5f );
	}

	[Fact]
	public void HeadlightSwitchGoesLowHighOffWithItsKnob() {
		// Each step gives the lamps lit and the switch angle: low lights 2 head lamps at 45°, high
		// lights 4 lamps at 90°, and off lights none at 0°.
		foreach( var (lit, angle) in new[] { (2, 45f), (4, 90f), (0, 0f) } ) {
			s.Tap( "lights_switch" );
			s.Frames( 50 );
			Assert.Equal( lit, Lit( vehicle.head_lights ) + Lit( vehicle.high_lights ) );
			Assert.Equal( angle, s.buttons["lights_switch"].switcher.localEulerAngles.z );
		}
	}

	[Fact]
	public void TurnSignalBlinksItsSideUntilPressedAgain() { Blinks( "blink_left", 1 ); }

	[Fact]
	public void HazardsBlinkBothSidesUntilPressedAgain() { Blinks( "hazards", 3 ); }

	[Fact]
	public void HornSoundsWhileHeld() {
		s.Press( "horn", true );
		Assert.True( vehicle.horn.isPlaying );
		s.Press( "horn", false );
		Assert.False( vehicle.horn.isPlaying );
	}

	[Fact]
	public void WipersSwitchOnAndOff() {
		s.Tap( "wipers" );
		Assert.True( vehicle.wipers.activeSelf );
		s.Tap( "wipers" );
		Assert.False( vehicle.wipers.activeSelf );
	}

	[Fact]
	public void CameraGoesRoundItsList() {
		var cameras = main.main_camera.cameras;
		s.Tap( "camera" );
		Assert.True( cameras[1].activeSelf && !cameras[0].activeSelf );
		s.Tap( "camera" );
		s.Tap( "camera" );
		Assert.True( main.main_camera.current == 0 && cameras[0].activeSelf && !cameras[2].activeSelf );
	}

	[Fact]
	public void VehicleLightKinds() {
		var (interior, doubled) = (vehicle.head_lights[0], vehicle.head_lights[1]);
		var (halo, flared) = (vehicle.high_lights[0], vehicle.high_lights[1]);
		// A chained assignment sets all four flags true.
		interior.interior_light = doubled.doubleMat = halo.halo = flared.has_flares = true;
		interior.interior_color_on = new Color( 1f, 1f, 1f );
		flared.flares = new[] { new GameObject() };
		flared.flares[0].SetActive( false );
		// Two taps reach high beam, which lights every head and high lamp.
		s.Tap( "lights_switch" );
		s.Tap( "lights_switch" );
		Assert.Equal( 1f, interior.renderer.material.color.r );
		Assert.Equal( new[] { doubled.matOn, doubled.matOn }, doubled.renderer.materials );
		Assert.True( halo.renderer.material == halo.matOff && flared.flares[0].activeSelf );
		s.Tap( "lights_switch" );
		Assert.Equal( 0.1f, interior.renderer.material.color.r );
		Assert.Equal( new[] { doubled.matOff, doubled.matOff }, doubled.renderer.materials );
		Assert.False( flared.flares[0].activeSelf );
	}

	[Fact]
	public void PauseMenu() {
		s.Tap( "pause" );
		Assert.True( main.Panel_Pause.activeSelf && Time.timeScale == 0f );
		s.Tap( "pause_btn_resume" );
		Assert.True( !main.Panel_Pause.activeSelf && Time.timeScale == 1f );
		s.Tap( "pause" );
		s.Tap( "pause_btn_saveAndExit" );
		// Saving and exiting must end the drive and bring the time scale back from the pause.
		Assert.True( main.Panel_WinFail.activeSelf && !main.Panel_Pause.activeSelf && !main.go && Time.timeScale == 1f );
		s.Tap( "winfail_back" );
		Assert.True( main.Panel_Pause.activeSelf && !main.Panel_WinFail.activeSelf );
		s.Tap( "pause_btn_restart" );
		Assert.Equal( (1, "LoadGameplay"), (Level.loadGame, Application.loadedLevelName) );
		// The name is cleared so the next assertion proves a fresh load.
		Application.loadedLevelName = null;
		s.Tap( "pause_btn_mainmenu" );
		Assert.Equal( (0, "LoadGameplay"), (Level.loadGame, Application.loadedLevelName) );
	}

	[Fact]
	public void FuelPointFillsTheTankForEnoughCoins() {
		main.FuelPoint( true );
		car.fuel = 40f;
		Level.SetCoins( 19 );
		s.Tap( "fuel_ok" );
		// Topping 40 litres up to 50 costs 20 coins. With 19 nothing changes, and with 25 there
		// are 5 left.
		Assert.Equal( (40f, 19, true), (car.fuel, Level.GetCoins(), main.Panel_Fuel.activeSelf) );
		Level.SetCoins( 25 );
		s.Tap( "fuel_ok" );
		Assert.Equal( (50f, 5, false), (car.fuel, Level.GetCoins(), main.Panel_Fuel.activeSelf) );
		main.FuelPoint( true );
		s.Tap( "fuel_cancel" );
		Assert.False( main.Panel_Fuel.activeSelf );
	}

	[Fact]
	public void RepairPointMendsCrashDamageForCoins() {
		// A 3-4-5 impact adds 5 damage, which costs 5 coins to repair, so 7 coins leave 2.
		car.gameObject.SendMessage( "OnCollisionEnter", new Collision { relativeVelocity = new Vector3( 3f, 4f, 0f ) } );
		main.RepairPoint( true );
		Level.SetCoins( 7 );
		s.Tap( "repair_ok" );
		Assert.Equal( (0f, 2, false), (vehicle.damage, Level.GetCoins(), main.Panel_Repair.activeSelf) );
		main.RepairPoint( true );
		s.Tap( "repair_cancel" );
		Assert.False( main.Panel_Repair.activeSelf );
	}

	[Fact]
	public void SharingTheScoreGives2000CoinsOnceAndPostsTheStory() {
		s.Tap( "share_score" );
		// The coins start at 0 in Scene, so 2000 is exactly the reward.
		Assert.Equal( 2000, Level.GetCoins() );
		Assert.EndsWith( "com.example.realdriving3d", FacebookSNS.Instance().request );
	}

	[Fact]
	public void ChallengeLogsInFirstThenPicksAFriend() {
		// Set explicitly because PlayerPrefs keeps values across tests.
		PlayerPrefs.SetInt( "fb_login", 0 );
		s.Tap( "challenge_a_friend" );
		Assert.Equal( "login", FacebookSNS.Instance().request );
		PlayerPrefs.SetInt( "fb_login", 1 );
		s.Tap( "challenge_a_friend" );
		Assert.Equal( "friend picker", FacebookSNS.Instance().request );
	}

	[Fact]
	public void SpeedSignFollowsTheSpeedSetting() {
		PlayerPrefs.SetInt( "speed", 1 );
		// Two scenes are needed because the speed setting is read when the scene is built. Its
		// "us_55" tag comes from us_limit 55.
		var us = new Scene().sign;
		PlayerPrefs.SetInt( "speed", 0 );
		var eu = new Scene().sign;
		Assert.True( eu.eu_obj.activeSelf && !eu.us_obj.activeSelf && us.us_obj.activeSelf && !us.eu_obj.activeSelf );
		Assert.Equal( "us_55", us.tag );
	}
}
