/// <summary>
/// Shows a tutorial tip by number; GameController sets one for level 1 only.
/// </summary>
public interface ITutorialDelegate
{
    void ShowTip(int number);
}
