using UnityEngine;

/// <summary>
/// The player of a level. Starts with full health; losing it all loses the level, once.
/// </summary>
public class CharacterControl : MonoBehaviour {

	private bool isDead;

	// Use this for initialization
	void Start () {
		GameControl.control.currentHealth = 100;
	}

	/// <summary>
	/// Hits after death are ignored, so the level is lost only once.
	/// </summary>
	public void TakeDamage(int damage)
	{
		if(isDead)
		{
			return;
		}
		GameControl.control.currentHealth -= damage;
		if(GameControl.control.currentHealth <= 0)
		{
			isDead = true;
			GameControl.control.isCurrentLevelSuccess = false;
			GameControl.control.isCurrentGameOver = true;
		}
	}
}
