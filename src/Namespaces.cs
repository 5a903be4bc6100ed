// Namespaces that scripts name only in using directives. A using directive needs the namespace
// to exist, and C# makes a namespace exist only by declaring a type in it, hence one empty type
// in each (MuGame exists through the namespaces under it).
namespace Wnd_Interface { internal class Placeholder { } }
namespace GameLibrary { internal class Placeholder { } }
namespace MuGame.Game { internal class Placeholder { } }
namespace MuGame.GameGui { internal class Placeholder { } }
namespace MuGame.RYEvent { internal class Placeholder { } }
namespace MuGame.GameMessageBox { internal class Placeholder { } }
