/*
 * A view component that holds and hands out its base sprite.
 */
using UnityEngine;

public class ActorView : MonoBehaviour
{
    public Sprite BaseSprite = new Sprite();

    public Sprite GetBaseSprite()
    {
        return BaseSprite;
    }
}
