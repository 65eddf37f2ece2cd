/// <summary>
/// Names of saved integers; GameData stores each under its member name.
/// </summary>
public enum DataKey
{
    LevelFinished,
    FinishSceneShowed,
    NoAd
}
