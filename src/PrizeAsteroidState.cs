/// <summary>
/// FLYING while it shows up, IDLE once it is in place and can be shot, then EVADING or DESTROYED.
/// </summary>
public enum PrizeAsteroidState {
	FLYING,
	IDLE,
	EVADING,
	DESTROYED
}
