public class cTrophyGrid
{
    // Trophies of one Blocky Bowl day
    public enum eTrophy
    {
        FIRST = 0,
        SECOND,
        THIRD,
        COUNT
    };
}
