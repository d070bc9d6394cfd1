/*
 * Lists the names of all configured fighters, in config order.
 */
using System.Linq;

public class ControllerScript
{
	public static string[] getArrayOfTeams()
	{
		return UFE.config.characters.Select(character => character.characterName).ToArray();
	}
}
