// Stand-in for the Hayate library's namespaces. The scripts import Hayate and Hayate.Scripting and
// alias Hayate.Action (TranslationManager.cs, Utility.cs) but use none of their members, so only
// the names are here. The alias does not hide the project's own Action class elsewhere: the two
// files that declare it never name Action.
namespace Hayate
{
	public class Action { }
}

namespace Hayate.Scripting
{
	// Keeps the namespace Hayate.Scripting in the assembly so `using Hayate.Scripting;` resolves.
	internal static class Names { }
}
