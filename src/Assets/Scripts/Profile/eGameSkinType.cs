public enum eGameSkinType
{
    BlackSkin,
    WhiteSkin
}
