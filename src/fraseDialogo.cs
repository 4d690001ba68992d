/// <summary>
/// Plain data record for one dialogue line; parts defaults to one.
/// </summary>
public class fraseDialogo{

	public string id;
	public string character;
	public string pos;
	public string frase;
	public bool show;
	public bool audio;
	public int parts = 1;

}
