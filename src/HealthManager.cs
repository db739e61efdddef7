using UnityEngine;

/// <summary>
/// The shark's health bar. Each hit takes its damage off, and the bar's width shows what is left.
/// </summary>
public class HealthManager : MonoBehaviour {
	private float health = 1f;
	private bool isDead;

	public void sethealth(float damage) {
		health -= damage;
		transform.localScale = new Vector3(Mathf.Clamp(health, 0f, 1f), transform.localScale.y, transform.localScale.z);
		if (health <= 0f && !isDead) {
			isDead = true;
			GameObject.FindGameObjectWithTag("Player").SendMessage("LevelFail");
		}
	}
}
