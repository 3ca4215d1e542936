// Rainbow, the chameleon chip, is 0: the generators draw Random.Range(1, Length), the five colours.
public enum ArrowColor
{
    Rainbow,
    Color1,
    Color2,
    Color3,
    Color4,
    Color5
}
