/*
 * Forwards gas and brake press and release calls to the assigned VehicleManager, with one method
 * for each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInput : MonoBehaviour
{
	[SerializeField] private VehicleManager vehicleManager;

	void Update () 
	{

	}

	public void GasDown()
	{
        vehicleManager.Gas();
	}

	public void GasRelease()
	{
        vehicleManager.ReleaseGas();
	}

	public void BrakeDown()
	{
		vehicleManager.Brake();
	}

	public void BrakeRelease()
	{
		vehicleManager.ReleaseBrake();
	}
}
