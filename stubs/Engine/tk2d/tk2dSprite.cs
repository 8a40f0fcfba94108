// Working replacement for the 2D Toolkit sprite classes that the scripts use: a collection of sprite
// names, and a sprite that shows one of them with a colour and a scale.
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public List<string> spriteNames = new List<string>();
}

public class tk2dSpriteCollection
{
    public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData collection;
    public string spriteName = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void SetSprite(string newSpriteName) => SetSprite(collection, newSpriteName);

    /// <summary>An unknown name prints an error and keeps the sprite.</summary>
    public void SetSprite(tk2dSpriteCollectionData newCollection, string newSpriteName)
    {
        if (newCollection == null || !newCollection.spriteNames.Contains(newSpriteName))
        {
            Debug.Log("tk2dSprite " + name + ": no sprite named " + newSpriteName + " in the collection");
            return;
        }
        collection = newCollection;
        spriteName = newSpriteName;
    }
}
