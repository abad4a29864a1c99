// Stand-in for 2D Toolkit (tk2dSprite, tk2dSpriteCollectionData, tk2dSpriteAnimator): a sprite keeps its sprite
// name, collection and color; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
	readonly tk2dSpriteDefinition def = new tk2dSpriteDefinition { name = "" };

	public Color color = Color.white;
	public tk2dSpriteCollectionData Collection;

	public void SetSprite(string spriteName) { def.name = spriteName; }

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return def; }

	public Bounds GetUntrimmedBounds() { return renderer.bounds; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing = true;

	public void Stop() { Playing = false; }
}
