/*
 * Three bartender states; INIT is the zero and default value.
 */
using UnityEngine;

public enum BartenderState {
    INIT,
    BROKE,
    NORMAL
}
