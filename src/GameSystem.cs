/*
 * Game-wide state kept in static fields, so every script shares one value without needing an
 * instance.
 */
using UnityEngine;

public class GameSystem {
	
	public static bool isOver = false;
	public static GameState m_GameState = GameState.Waiting;

	public GameSystem () {
	
	}
}
