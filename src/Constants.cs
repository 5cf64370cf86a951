/// <summary>
/// Fixed names and texts. MainObjective and LevelCompleteText hold one entry per level, at index
/// level - 1, and a last entry for Explore mode.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Holds only Loading, the same tag that Menus gives the root of the Loading prefab.
    /// </summary>
    public static class Tags
    {
        public const string Loading = "Loading";
    }

    /// <summary>
    /// This is the ISO 4217 code for US dollars.
    /// </summary>
    public const string INAPP_CURRENCY = "USD";

    /// <summary>
    /// Has 19 entries: levels 1 to 18 at index level − 1, then Explore at 18. Scenes reads every
    /// index from 0 to 18 when it builds the HUD, so removing an entry makes that loop throw.
    /// </summary>
    public static readonly string[] MainObjective =
    {
        "Sneak up to the house and find out what the neighbour is hiding.",
        "Get inside without being seen.",
        "Find out what the neighbour does with his cleaver.",
        "Take the plate from the kitchen while he eats.",
        "Slip past him while he watches TV.",
        "Search the house while he takes a bath.",
        "Find the hidden path to the basement.",
        "Follow the neighbour and learn why he cries.",
        "Wait for him to fall asleep, then search his room.",
        "Get past him while he repairs the TV.",
        "Search the upstairs rooms while he bathes.",
        "Lure him out of the corridor and get through.",
        "Keep out of sight while he searches the garden.",
        "Find the key while he repairs the TV.",
        "Find out what he is digging for in the closet.",
        "Steal the cleaver without being caught.",
        "Reach the locked room and find what is inside.",
        "Trap the neighbour and escape the house.",
        "Explore the neighbour's house freely."
    };

    /// <summary>
    /// Uses the same layout as MainObjective, and entries at equal indexes belong together. For
    /// example, index 3 "You took the plate." goes with level 4's plate objective, so both arrays
    /// must stay in step.
    /// </summary>
    public static readonly string[] LevelCompleteText =
    {
        "You found the way in.",
        "You got inside unseen.",
        "You saw the cleaver.",
        "You took the plate.",
        "You slipped past him.",
        "You searched the house.",
        "You found the hidden path.",
        "You learned his secret.",
        "You searched his room.",
        "You got past him.",
        "You searched upstairs.",
        "You got through the corridor.",
        "You stayed out of sight.",
        "You found the key.",
        "You saw what he was digging for.",
        "You stole the cleaver.",
        "You reached the locked room.",
        "You escaped the house.",
        "You explored the house."
    };
}
