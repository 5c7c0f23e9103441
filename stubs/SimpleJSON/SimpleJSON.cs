// Stand-in for SimpleJSON: only its namespace is named (a using in cGameManager); a namespace needs a type to exist outside its assembly.
namespace SimpleJSON
{
	internal static class NamespaceMarker
	{
	}
}
