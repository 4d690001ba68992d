// Stand-in for the Drawing script (the Unify community's GUI line drawing): DrawBezierLine draws a
// bezier curve on the GUI. As all GUI drawing in this stand-in, it draws nothing.
using UnityEngine;

public static class Drawing
{
	public static void DrawBezierLine(Vector2 start, Vector2 startTangent, Vector2 end, Vector2 endTangent,
		Color color, float width, bool antiAlias, int segments)
	{
	}
}
