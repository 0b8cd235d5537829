/*
 * Two enums: how decals are viewed, and whether they are placed fixed or at random.
 */
namespace VeldaLin.Decals
{
    public enum DecalView
    {
        Organizational,
        Atlas
    }

    public enum Placement
    {
        Fixed,
        Random
    }
}
