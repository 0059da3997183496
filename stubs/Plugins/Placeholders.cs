// Stands in for FullSerializer and Michsky's Modern UI Pack: imported by the code, none of their types used.
namespace FullSerializer { internal class Placeholder { } }

namespace Michsky.UI.ModernUIPack { internal class Placeholder { } }
