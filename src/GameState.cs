using UnityEngine;

/// <summary>
/// Five overall game phases; INIT is the zero and default value.
/// </summary>
public enum GameState {
    INIT,
    SOLVING,
    WALKING,
    RACE_FINISHED,
    GAME_OVER
}
