// Replacement for NGUI 2.x UIFilledSprite: a sprite shown in part, by fillAmount.
/// <summary>
/// Sprite filled up to <see cref="UISprite.fillAmount"/>; kept apart because prefabs name this type.
/// </summary>
public class UIFilledSprite : UISprite
{
}
