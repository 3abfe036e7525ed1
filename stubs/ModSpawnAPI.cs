// Stand-in for ModSpawnAPI, a spawning helper library; the mod imports it and uses nothing from it.
namespace ModSpawnAPI { public class Placeholder { } }
