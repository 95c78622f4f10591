// Stand-in for the icon pack MahApps.Metro.IconPacks (not served here): the icon kind enum.
namespace MahApps.Metro.IconPacks
{
    public enum PackIconMaterialKind
    {
        None,
    }
}
