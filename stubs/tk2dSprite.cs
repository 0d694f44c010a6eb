// Replacement for the 2D Toolkit add-on's sprite, not the add-on itself: it keeps the id shown.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}
