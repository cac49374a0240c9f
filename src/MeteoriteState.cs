/// <summary>
/// FLYING while it shows up, IDLE once it is in place, HIDE while a prize asteroid is fought.
/// </summary>
public enum MeteoriteState {
	FLYING,
	IDLE,
	HIDE
}
