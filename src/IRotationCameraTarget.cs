/// <summary>
/// Asked for whether the target's last turn was to the left.
/// </summary>
public interface IRotationCameraTarget
{
    bool IsLastRotationLeft();
}
