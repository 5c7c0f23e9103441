public interface ITweakable
{
    void UpdateTweakables();
}
