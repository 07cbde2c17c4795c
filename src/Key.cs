using UnityEngine;

/// <summary>
/// Component exposing a single SpriteRenderer reference, assignable in the Inspector.
/// </summary>
public class Key : MonoBehaviour {

    public SpriteRenderer keySprite;
}
