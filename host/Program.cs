// The start: the host's part of what the engine does. It builds the boot scene's persistent objects and runs frames.
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Debug.echo = true;
		return 0;
	}
}
