/// <summary>
/// The game's difficulties, stored under "mode" as the ints 0 to 3.
/// </summary>
public enum Mode {
	easy,
	medium,
	hard,
	bonus
}
