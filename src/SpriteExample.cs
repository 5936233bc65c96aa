using UnityEngine;

/// <summary>
/// Holds the two sprites in the scene that FrontEnd clones: the map icons copy the main atlas one
/// and the board tiles copy the title one. Each template's parent holds its clones.
/// </summary>
public class SpriteExample : MonoBehaviour
{
	private static SpriteExample _instance;

	public SuSprite MainAtlasSpriteToClone;
	public SuSprite TitleSpriteToClone;

	public static SpriteExample instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}
}
