// Stand-in for Photon, the game's networking library; the mod imports it and uses nothing from it.
namespace Photon.Pun { public class Placeholder { } }
namespace Photon.Realtime { public class Placeholder { } }
namespace Photon.Chat { public class Placeholder { } }
