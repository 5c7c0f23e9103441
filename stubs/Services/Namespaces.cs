// Stand-in for parts of the studio's framework that the scripts name only in using lines (ElneRex.ZendeNor, ElneRex.Assets,
// ElneRex.Objects): a namespace needs a type to exist outside its assembly.
namespace ElneRex.ZendeNor
{
	internal static class NamespaceMarker
	{
	}
}

namespace ElneRex.Assets
{
	internal static class NamespaceMarker
	{
	}
}

namespace ElneRex.Objects
{
	internal static class NamespaceMarker
	{
	}
}
