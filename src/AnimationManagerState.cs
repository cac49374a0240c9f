/// <summary>
/// What the ship is doing: flying, or fighting the prize asteroid or the meteorite.
/// </summary>
public enum AnimationManagerState {
	FLYING,
	FIGHTING_ASTEROID,
	FIGHTING_METEORITE
}
