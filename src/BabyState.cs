/*
 * Three states, INIT, BROKE and NORMAL; INIT is the zero value.
 */
using UnityEngine;

public enum BabyState {
    INIT,
    BROKE,
    NORMAL
}
