/*
 * Three menu states; PRESSANYKEY is the zero and default value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public enum MenuStates {
    PRESSANYKEY,
    NAVIGATION,
    CURSORMOVING
}
