// Replacement for NGUI 2.x UISlicedSprite: a nine-sliced sprite (drawn like a plain sprite here).
/// <summary>
/// Sprite whose border stays unscaled; kept apart because prefabs name this type.
/// </summary>
public class UISlicedSprite : UISprite
{
}
