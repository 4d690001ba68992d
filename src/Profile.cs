/// <summary>
/// Plain holder for a profile's name, XML, act and difficulty strings.
/// </summary>
public class Profile {
	public string profileName;
	public string profileXml;
	public string profileAct;
	public string profileDifficulty;
}
