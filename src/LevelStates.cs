/*
 * Three level phases; INIT is the zero and default value.
 */
using UnityEngine;

public enum LevelStates {
    INIT,
    SELECTING,
    TRAINMOVING
}
