// Stands in for Plugin.InputKit's Shared.Configs namespace, which CheckListPage.4 imports without using a type of it.
namespace Plugin.InputKit.Shared.Configs
{
    internal static class ConfigsNamespace
    {
    }
}
