/// <summary>
/// Scene names; each value's ToString is the name a scene is registered and loaded under.
/// </summary>
public enum eSceneName
{
    MainMenu,
    GameField
}
