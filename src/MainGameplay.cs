/*
 * Holds the drive's state and the actions for pausing, signals, ESP, ending the drive and buying
 * fuel or repairs. The go flag marks a running drive, and WinFail clears it and cuts the gas.
 * Pausing sets Time.timeScale to 0, which stops everything that scales by deltaTime. Refuelling
 * and repairing both go through Pay, which charges the coins kept in PlayerPrefs only when the
 * balance covers the price. If it does not, the car, the coins and the panel stay as they were.
 */
using UnityEngine;

public class MainGameplay : MonoBehaviour {

	public bool go;		// the drive is on
	public VehicleController vController;
	public Vehicle vehicle;
	public CameraController main_camera;

	public GameObject Panel_Pause;
	public GameObject Panel_WinFail;
	public GameObject Panel_Fuel;
	public GameObject Panel_Repair;

	public int fuel_price = 2;		// coins a litre
	public int repair_price = 1;	// coins a point of damage

	private void Start()
	{
		go = true;
	}

	public void Pause( bool on )
	{
		Panel_Pause.SetActive( on );
		Time.timeScale = on ? 0f : 1f;
	}

	public void TurnSignals( int direction )
	{
		// Asking for the side already blinking turns it off: blink 1 with direction 1 gives 0,
		// while blink -1 with direction 1 gives 1.
		vehicle.blink = vehicle.blink == direction ? 0 : direction;
	}

	public void SwitchESP()
	{
		vController.esp = !vController.esp;
	}

	public void WinFail( bool win, string reason )
	{
		go = false;
		vController.gas = 0f;
		Panel_WinFail.SetActive( true );
		Debug.Log( ( win ? "win " : "fail " ) + reason );
	}

	public void FuelPoint( bool on ) { Panel_Fuel.SetActive( on ); }
	public void RepairPoint( bool on ) { Panel_Repair.SetActive( on ); }

	public void RefuelCar()
	{
		// The price is cast to int, which drops the fraction: 40 of 50 litres at 2 coins a litre
		// costs 20 coins.
		if( Pay( (int)( ( vController.tank - vController.fuel ) * fuel_price ) ) )
		{
			vController.fuel = vController.tank;
			FuelPoint( false );
		}
	}

	public void RepairCar()
	{
		// Damage of 5 at 1 coin a point costs 5 coins.
		if( Pay( (int)( vehicle.damage * repair_price ) ) )
		{
			vehicle.damage = 0f;
			RepairPoint( false );
		}
	}

	private bool Pay( int price )
	{
		// A price of 0 always passes, so a full tank or an undamaged car is free.
		if( Level.GetCoins() < price ) return false;
		Level.SetCoins( Level.GetCoins() - price );
		return true;
	}
}
