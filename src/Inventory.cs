/// <summary>
/// Items the player carries in the current level.
/// </summary>
public static class Inventory
{
    public static bool HasPlate;

    public static void Reset()
    {
        HasPlate = false;
    }
}
