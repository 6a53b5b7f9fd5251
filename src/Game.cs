/// <summary>
/// The level picked in the level grid. It is also the name of the scene that is loaded.
/// </summary>
public class Game
{
	public static System.String level_name ;
}
