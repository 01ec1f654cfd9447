// Stand-in for 2D Toolkit: tk2dTiledSprite.
public class tk2dTiledSprite : tk2dBaseSprite
{
}
