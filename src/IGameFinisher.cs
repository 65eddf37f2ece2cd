public interface IGameFinisher
{
    /// <summary>
    /// The level is failed.
    /// </summary>
    void FinishGame();
    /// <summary>
    /// The finish is reached.
    /// </summary>
    void LevelCompleted();
}
