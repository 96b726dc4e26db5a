/*
 * A driving-control button: each instance sets one role flag, and OnPress routes that button's
 * presses and releases to the main game, its vehicle controller and vehicle. Update turns held
 * steering into a steer value every frame and animates the headlight switcher and gear knob toward
 * target positions. The static "pressed" flags are shared by every instance; RestartPressed clears
 * them and CheckSomethingPressed reports whether any is set.
 */
using System.Linq;
using UnityEngine;

public class InputController : MonoBehaviour {

	public MainGameplay main;
	public Vehicle vehicle;

	

	/// <summary>
	/// OnPress tests these role flags in a fixed else-if order, so if several are set on one
	/// instance, only the first one in that order acts.
	/// </summary>
	public bool accelerate;
	public bool brake;
	public bool steer_left;
	public bool steer_right;
	public bool camera;			// change camera
	public bool pause;
	public bool gear;
	public bool blink_left;
	public bool blink_right;
	public bool lights_switch;
	public bool seatbelt;
	public bool gear_up;
	public bool gear_down;
	public bool wipers;
	public bool challenge_a_friend;
	public bool share_score;
	public bool horn;
	public bool hazards;
	public bool esp;
	/// <summary>
	/// Drives the gear-knob animation in Update: 1 moves it toward y 0.32, -1 toward y 0.15, and 0
	/// means idle.
	/// </summary>
	[HideInInspector] public int direction;

	/// <summary>
	/// Set while a steer button is held; Update turns them into a steer value of -1 or +1 each
	/// frame.
	/// </summary>
	private bool goLeft;
	private bool goRight;
	private bool returnToNull;

	public Transform switcher; // visual switcher component
	/// <summary>
	/// Headlight position returned by HeadlightSwitch; Update maps 0, 1 and 2 to switcher z angles
	/// of 0, 45 and 90 degrees.
	/// </summary>
	private int phase;
	private bool switch_phase;


	// Pause buttons
	public bool pause_btn_resume;
	public bool pause_btn_restart;
	public bool pause_btn_mainmenu;

	public Transform gear_knob;
	private int direction_manual;
	/// <summary>
	/// Second stage of the manual-gear knob nudge: 1 means the knob is moving back down after an
	/// up-shift, -1 back up after a down-shift, 0 means not returning.
	/// </summary>
	private int returning;

	//Handling Restart
	public static bool gasPressed=false,brakePressed = false,leftPressed = false,rightPressed = false,sWheelPressed = false,gearPressed = false,blinkerPressed = false,seatbeltPressed=false;

	// Goals buttons
	public bool winfail_back;
	public bool fuel_ok;
	public bool fuel_cancel;
	public bool repair_ok;
	public bool repair_cancel;
	public bool pause_btn_saveAndExit;
	public bool wf_btn_nextlevel;

	// tutorial
	public bool tut_skip;
	public bool tut_next;

	public bool close_exam;
	public bool share_g;
	public bool close_challange;


	/////////////////////////
	/////// touch id ////////
	/////////////////////////
	int tId = 1000;
	int tId2 = 1001;

	/////////////////////////
	// for working as a key//
	/////////////////////////
	int gearBox = 1;


	/// <summary>
	/// Receives isDown true on press and false on release. Gas reacts only while main.go is true,
	/// and its release is also ignored while main.go is false.
	/// </summary>
	private void OnPress( bool isDown )
	{
		// accelerate vehicle (gas)
		if( accelerate )
		{
			if( isDown ) 
			{
				if( main.go ) {
					main.vController.gas = 1.0f;
					gasPressed = true;
				}
			}
			else
			{
				if( main.go) {
					main.vController.gas = 0.0f;
					gasPressed = false;
				}

			}		
		}

		// brake vehicle (breakes)
		else if( brake )
		{
			if( isDown )
			{
				main.vController.brakeValue = 1.0f;
				main.vehicle.StopLights( true );
				brakePressed = true;
			}
			else
			{
				main.vController.brakeValue = 0.0f;
				main.vehicle.StopLights( false );
				brakePressed = false;
			}
		}


		// steer left wheel
		else if( steer_left )
		{
			// Claim the button for the current touch if no touch owns it yet.
			if( tId == 1000 ) tId = UICamera.currentTouchID;

			if( isDown && tId == UICamera.currentTouchID )
			{
				goLeft = true;
				leftPressed = true;
			}
			else 
				if ( !isDown && tId == UICamera.currentTouchID )
			{
				tId = 1000;
				goLeft = false;
				leftPressed = false;
				// Reset to zero on release, because Update only ever writes -1 or +1.
				main.vController.steer = 0.0f;
			} 
		}

		// steer right wheel
		else if( steer_right )
		{
			if( tId2 == 1001 ) tId2 = UICamera.currentTouchID;

			if( isDown && tId2 == UICamera.currentTouchID )
			{
				goRight = true;
				rightPressed = true;
			}
			else 
				if ( !isDown && tId2 == UICamera.currentTouchID )
			{
				tId2 = 1001;
				goRight = false;
				rightPressed = false;
				main.vController.steer = 0.0f;
			} 
		}

		// change vehicle's gear box
		else if( gear )
		{
			if( isDown )
			{
				// Toggle example: gearBox 1 becomes -1, the gearbox goes to reverse and the rear
				// lights come on; the next press returns it to 1, forward, with the lights off.
				if( gearBox == 1 ) { 
					gearBox = -1 ;
					main.vController.GearReverse();
					main.vehicle.RearLights( true );
				} else { 
					gearBox = 1;  
					main.vController.GearForward();
					main.vehicle.RearLights( false );
				}
					
				// A non-zero direction starts the knob animation in Update.
				direction = gearBox;
				gearPressed = true;
			}
			else 
				gearPressed = false;
		}

		// Car Up/Down gears
		else if(gear_up)
		{
			if(isDown)
			{
				main.vController.ManualUp();
				// Starts the up-nudge animation; 203 and 204 start the down-nudge in the same way.
				direction_manual = 1;
				gearPressed = true;
			}
			else gearPressed = false;
		}


		else if(gear_down)
		{
			if(isDown)
			{
				main.vController.ManualDown();
				direction_manual = -1;
				gearPressed = true;
			}
			else gearPressed = false;
		}

		// pause and show pause panel
		else if( pause )
		{
			if( isDown ) main.Pause( true );
		}

		// change vehicle's camera
		else if( camera )
		{
			if( isDown ) main.main_camera.Next();
		}

		// turn signals of the vehicle (blink-lights) :
		// LEFT
		else if( blink_left )
		{
			if( isDown ) { 
				main.TurnSignals( -1 ); 
				blinkerPressed =true; 
			} else blinkerPressed = false;
		}
		// RIGHT
		else if( blink_right )
		{
			if( isDown ) { 
				main.TurnSignals( 1 ); 
				blinkerPressed =true; 
			} else blinkerPressed = false;
		}

		// turn on/off vehicle's horn
		else if( horn )
		{
			if( isDown ) main.vehicle.Horn( true ); else main.vehicle.Horn( false );
		}

		// turn signals of the vehicle (hazards) :
		// HAZARDS
		else if( hazards )
		{
			if( isDown ) main.vehicle.Hazards();
		}

		// switch ESP of the vehicle
		else if( esp )
		{
			if( isDown ) main.SwitchESP();
		}

		// switch headlights of the vehicle (including off)
		else if( lights_switch )
		{
			if( isDown )
			{
				// Keeping the returned position and setting switch_phase makes Update rotate the
				// switcher to match.
				phase = main.vehicle.HeadlightSwitch();
				switch_phase = true;
			}
		}

		// switch wipers
		else if( wipers )
		{
			if( isDown )
			{
				main.vehicle.WiperSwitch();
			}
		}

		// PAUSE BUTTONS :::
		// resume
		else if( pause_btn_resume )
		{
			main.Pause( false );
		}
		// restart
		else if( pause_btn_restart )
		{
			// loadGame 1 reloads gameplay, while the main-menu button sets 0 before loading the
			// same scene. Time.timeScale persists across scene loads in Unity, so it is restored
			// to 1 first.
			Level.loadGame = 1;
			Time.timeScale = 1.0f;
			Application.LoadLevel( "LoadGameplay" );
		}

		else if( pause_btn_saveAndExit )
		{
			// Restores normal time before the win/fail panel replaces the pause panel.
			Time.timeScale = 1.0f;
			main.WinFail( true, string.Empty );
			main.Panel_Pause.SetActive( false );
		}
		// main menu
		else if( pause_btn_mainmenu )
		{
			Level.loadGame = 0;
			Application.LoadLevel( "LoadGameplay" );
		}
		else
		#region WIN/LOSE BUTTONS
		// back to pause menu from Win/Loose scren
		if( winfail_back )
		{
			main.Panel_WinFail.SetActive( false );
			main.Panel_Pause.SetActive( true );
		}

		// refuel the car
		else if( fuel_ok )
		{
			main.RefuelCar();
		}

		// just close Fuel panel
		else if( fuel_cancel )
		{
			main.FuelPoint( false );
		}

		// buy custom repair
		else if( repair_ok )
		{
			main.RepairCar();
		}
		// back from repair menu :
		else if( repair_cancel )
		{
			main.RepairPoint( false );
		}

		// FACEBOOK SHARE
		// Share Goals ( +2000 coins )
		else 
			#region SHARES
			if( share_score )
		{
			if( isDown )
			{
				// Marks the score as shared and credits 2000 coins before the share dialog opens.
				Level.SetFbScoreShared(1);
				Level.SetCoins( Level.GetCoins() + 2000 );
				FacebookSNS.Instance().PostStoryWithFeedDialog( null, "Real Driving 3D", "GAME", "Download for free!", "https://play.google.com/store/apps/details?id=com.example.realdriving3d", "http://www.game-studio.example/icon_512.png", string.Empty);
			}
		}

		else if( share_g )
		{
			
		}

		// Challenge A Friend
		else if( challenge_a_friend )
		{
			if( isDown )
			{
				// A login value of 1 opens the friend picker; any other value starts a login
				// instead.
				if( Level.GetFbLogin() == 1 )
					FacebookSNS.Instance().ShowFriendPicker( true );
				else
					FacebookSNS.Instance().Login();
			}
		}
		#endregion 
		// WINFAIL BUTTONS
		#endregion
	}


	private void Update()
	{
		if( steer_left || steer_right )
		{
			#region STEER implementation
			// If both steer flags are held, right wins, because it is written second.
			if( goLeft ) {
				main.vController.steer = -1.0f;
			}
			if( goRight ) 
			{ 
				main.vController.steer = 1.0f;
			}
			#endregion
		}

		//////////
		if( lights_switch && switch_phase )
		{
			Debug.Log( phase );
			if( phase == 0 )
			{
				// Lerp with Time.deltaTime*3 eases the angle toward its target. Because it only
				// approaches the target, the angle is snapped to the exact value and the animation
				// stops once it comes within a few degrees (2 here, 43 and 87 below).
				switcher.localEulerAngles = new Vector3( 0f, 180f, 
				    Mathf.Lerp( switcher.localEulerAngles.z, 0f, Time.deltaTime * 3f) );
				if( switcher.localEulerAngles.z <= 2f )
				{
					switcher.localEulerAngles = new Vector3( 0f, 180f, 0f );
					switch_phase = false;
				}
			}

			if( phase == 1 )
			{
				switcher.localEulerAngles = new Vector3( 0f, 180f, 
				    Mathf.Lerp( switcher.localEulerAngles.z, 45f, Time.deltaTime * 3f) );
				if( switcher.localEulerAngles.z >= 43f )
				{
					switcher.localEulerAngles = new Vector3( 0f, 180f, 45f );
					switch_phase = false;
				}
			}

			if( phase == 2 )
			{
				switcher.localEulerAngles = new Vector3( 0f, 180f, 
				    Mathf.Lerp( switcher.localEulerAngles.z, 90f, Time.deltaTime * 3f) );
				if( switcher.localEulerAngles.z >= 87f )
				{
					switcher.localEulerAngles = new Vector3( 0f, 180f, 90f );
					switch_phase = false;
				}
			}
		}


		if( gear )
		{
			if( direction != 0 )
			{
				// forward
				if( direction == 1 )
				{
					// Eases y toward 0.32 at a rate of Time.deltaTime*2; direction returns to 0
					// once y reaches 0.32.
					gear_knob.position = new Vector3( gear_knob.position.x, 
						    Mathf.Lerp( gear_knob.position.y, 0.32f, Time.deltaTime * 2f ), 
						    gear_knob.position.z );
					if( gear_knob.position.y >= 0.32) direction = 0;

				} else if( direction == -1 )
				{
					gear_knob.position = new Vector3( gear_knob.position.x, 
						    Mathf.Lerp( gear_knob.position.y, 0.15f, Time.deltaTime * 2f ), 
						    gear_knob.position.z );
					if( gear_knob.position.y <= 0.15f ) direction = 0;
				}
			}


		}



		if(gear_up || gear_down)
		{
			if(direction_manual != 0)
			{
				if(direction_manual == 1)
				{
					// The up-shift nudge moves 0.01 per frame until y reaches 0.25, then returning
					// is set to 1. For example, starting at 0.2, about five frames up are followed
					// by five frames back down to 0.2.
					if(returning == 0)
					{
						if(gear_knob.position.y < 0.25f)
							gear_knob.position = new Vector3(gear_knob.position.x, gear_knob.position.y + 
							 0.01f, gear_knob.position.z);
						else returning = 1;

					}
				}else if(direction_manual == -1 && returning == 0)
				{
					// The down-shift nudge moves down to 0.15, then returning set to -1 brings it
					// back up to 0.2.
					if(gear_knob.position.y > 0.15f)
						gear_knob.position = new Vector3(gear_knob.position.x, gear_knob.position.y - 
						                                 0.01f, gear_knob.position.z);

					else returning = -1;
				}

				if(returning != 0)
				{
					if(returning == 1)
					{
						if(gear_knob.position.y > 0.2f)
							gear_knob.position = new Vector3(gear_knob.position.x, gear_knob.position.y -
							 0.01f, gear_knob.position.z);
						else {
							// Clearing both values ends the nudge, leaving the knob resting near
							// 0.2.
							returning = 0;
							direction_manual = 0;
						} 
					}

					if(returning == -1)
					{
						if(gear_knob.position.y < 0.2f)
							gear_knob.position = new Vector3(gear_knob.position.x, gear_knob.position.y +
							 0.01f, gear_knob.position.z);
						else{
							returning = 0;
							direction_manual = 0;
						} 
					}
				}
			}


		}
	}

	/// <summary>
	/// Clears every shared pressed flag at once.
	/// </summary>
	public static void RestartPressed(){
		gasPressed = false; 
		brakePressed = false; 
		leftPressed = false; 
		rightPressed = false; 
		sWheelPressed = false;
		gearPressed = false;
		blinkerPressed = false;
		seatbeltPressed = false;
	}

	/// <summary>
	/// True if any shared pressed flag is set; otherwise false.
	/// </summary>
	public static bool CheckSomethingPressed(){
		if (gasPressed)
			return true;
		else if (brakePressed)
			return true;
		else if (leftPressed)
			return true;
		else if (rightPressed)
			return true;
		else if (sWheelPressed)
			return true;
		else if (gearPressed)
			return true;
		else if (blinkerPressed)
			return true;
		else if (seatbeltPressed)
			return true;
		else
			return false;
	}

}
