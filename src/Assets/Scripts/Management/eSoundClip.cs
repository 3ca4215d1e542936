/// <summary>
/// Sound clips; AudioController loads each one from Sounds/ under its own name.
/// </summary>
public enum eSoundClip
{
    ButtonPush,
    ChangeBlock,
    LevelStart,
    LevelEnd,
    Match,
    Bomb,
    SpawnTip,
    InstalBlock,
    CanNotInstal
}
