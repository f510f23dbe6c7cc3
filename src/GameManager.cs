/// <summary>
/// What the player chose, kept for the whole run across scene loads: the character's child index and
/// the mute flag.
/// </summary>
public class GameManager {

	public static readonly GameManager Instance = new GameManager ();

	public int characterID;
	public bool isMute;
}
