/*
 * Holds the level's current state, starting at GAMEPLAY, and its coin count, and turns a sound
 * value into the clip "Sounds/" plus the value's name. The two-argument ChangeState sets the state
 * before playing, so the state changes even with NONE.
 */
using UnityEngine;

/// <summary>
/// The level's state, its coins and its sounds.
/// </summary>
public class GameManager : SingeltonBase<GameManager> {
	public enum GameState { GAMEPLAY, TUTORIAL, CAMERAROTATION, CRASHED, LEVELCOMPLETE }

	public enum SoundState { NONE, BUTTONCLICKSOUND, LEVELFAILSOUND, LEVELSUCCESSSOUND, WATERSPLASHSOUND, BLASTSOUND,
		BOATHITSOUND, SCREAMSOUND, FIRESOUND, VEHICLECRASHSOUND, APPLAUSESOUND }

	public int coins;
	private GameState currentState = GameState.GAMEPLAY;

	// Plays the clip "Sounds/NAME"; NONE plays nothing.
	public void ChangeState(SoundState sound) {
		if (sound != SoundState.NONE)
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("Sounds/" + sound, typeof(AudioClip)), transform.position);
	}

	public void ChangeState(SoundState sound, GameState state) {
		currentState = state;
		ChangeState(sound);
	}

	public GameState GetCurrentGameState() {
		return currentState;
	}

	/// <summary>
	/// No bound is kept: a negative amount lowers the count below zero if large enough.
	/// </summary>
	public void AddCoins(int amount) {
		coins += amount;
	}
}
