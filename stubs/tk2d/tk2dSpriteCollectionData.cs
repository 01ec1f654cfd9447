// Stand-in for 2D Toolkit: tk2dSpriteCollectionData.
public class tk2dSpriteCollectionData
{
}
