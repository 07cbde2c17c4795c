/*
 * Holds one spawned key prompt: its object, expected key and renderer.
 */
using UnityEngine;

public class CommandObject
{
    public GameObject gameObject;
    public KeyCode keyCode;
    public SpriteRenderer spriteRenderer;
}
