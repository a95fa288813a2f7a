/// <summary>
/// Gear a player can pick up, passed to IPlayerState.PickUpEnd.
/// </summary>
public enum Extra_Gears{
	NO_GEAR,
	SCOOTER,
	SPACESHIP,
	
	ALL
}
