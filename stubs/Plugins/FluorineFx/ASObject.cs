// A small replacement of the FluorineFx library, not the real library: only the members the game
// calls (src/Server/Protocal/MsgCoder.cs, src/OldAPI/MainDispatcher.cs). As in FluorineFx, an
// ActionScript object is a dictionary of named values.
using System.Collections.Generic;

namespace FluorineFx
{
	public class ASObject : Dictionary<string, object>
	{
	}
}

// Named only in using directives; nothing in them is used.
namespace FluorineFx.Net { internal static class NamespaceMarker { } }
namespace FluorineFx.IO { internal static class NamespaceMarker { } }
