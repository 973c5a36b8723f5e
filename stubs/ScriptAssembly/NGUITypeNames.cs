// Stand-in glue, not game code: in the engine the NGUI scripts build into the same assembly as the
// game's scripts, so System.Type.GetType("UIAnchor") finds them by their bare names. Here the NGUI
// replacement lives in Plugins.dll; these forwarders let the bare-name lookups made from the game's
// assembly (ListFrameBase) find the types there. Built into the game's assembly (Welvavex.csproj).
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(UIAnchor))]
[assembly: TypeForwardedTo(typeof(UIGrid))]
[assembly: TypeForwardedTo(typeof(UIDraggableCamera))]
