// Stand-ins for SDK namespaces that the game names only in using lines; each needs one type to exist in the assembly.
namespace TapjoyUnity { class Placeholder { } }
namespace GameAnalyticsSDK { class Placeholder { } }
namespace P31.Utils { class Placeholder { } }
namespace Facebook.MiniJSON { class Placeholder { } }
namespace Generics { class Placeholder { } }
