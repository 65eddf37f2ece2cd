/// <summary>
/// A jump's direction, with None for no jump.
/// </summary>
public enum JumpDirection
{
    None,
    Forward,
    Left,
    Right
}
