// Stand-in for the 2D Toolkit (tk2d) add-on: sprites (tk2dBaseSprite, tk2dSprite, tk2dAnimatedSprite),
// their sprite definitions and the sprite collection that maps names to ids. A sprite keeps its
// collection, its current sprite id, colour and scale; nothing is drawn. The collection is a table a
// scene or test can fill; a name it does not know yet gets the next free id, so SetSprite(name)
// always works and the current definition reports that name. tk2dFontChar and tk2dFontKerning are
// the project's own, in src/.
using System.Collections.Generic;
using UnityEngine;

/// One sprite of a collection: its name and the texture coordinates of its corners.
public class tk2dSpriteDefinition
{
	public string name = "";
	public Vector2[] uvs = new Vector2[4];
}

/// The table of sprite definitions, indexed by sprite id. Sprites that are given none use Default.
public class tk2dSpriteCollectionData
{
	public static tk2dSpriteCollectionData Default = new tk2dSpriteCollectionData();

	public readonly List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	/// The id of the named sprite; an unknown name is added with the next free id.
	public int GetSpriteIdByName(string name)
	{
		if (name == null) name = "";
		for (int i = 0; i < spriteDefinitions.Count; i++)
			if (spriteDefinitions[i].name == name) return i;
		spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
		return spriteDefinitions.Count - 1;
	}

	/// The definition with this id; ids not filled yet hold unnamed definitions.
	public tk2dSpriteDefinition GetSpriteDefinition(int id)
	{
		if (id < 0) id = 0;
		while (spriteDefinitions.Count <= id) spriteDefinitions.Add(new tk2dSpriteDefinition());
		return spriteDefinitions[id];
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	int currentId;
	Color spriteColor = Color.white;
	Vector3 spriteScale = Vector3.one;

	tk2dSpriteCollectionData Collection { get { return collection ?? tk2dSpriteCollectionData.Default; } }

	public int spriteId
	{
		get { return currentId; }
		set { currentId = value; Collection.GetSpriteDefinition(value); }
	}

	public void SetSprite(string spriteName) { spriteId = Collection.GetSpriteIdByName(spriteName); }

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return Collection.GetSpriteDefinition(currentId); }

	/// The texture coordinates of the current sprite's corners.
	public Vector2[] GetUvs() { return GetCurrentSpriteDef().uvs; }

	/// The vertex colour the sprite is drawn with.
	public Color color { get { return spriteColor; } set { spriteColor = value; } }

	/// The sprite's own scale, apart from its transform's.
	public Vector3 scale { get { return spriteScale; } set { spriteScale = value; } }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dAnimatedSprite : tk2dSprite
{
	/// True once Play has started the sprite's clip.
	public bool Playing { get; private set; }

	/// Plays the sprite's default clip.
	public void Play() { Playing = true; }
}
