/// <summary>
/// Begins play; GameController hides the menu and starts the camera.
/// </summary>
public interface IGameStarter
{
    void StartGame();
}
