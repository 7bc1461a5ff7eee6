using UnityEngine;

/// <summary>
/// An object the drone can destroy: a target, an enemy or a civilian.
/// </summary>
public abstract class IDestroyableEnemy : MonoBehaviour {

	public bool isEnemy;
	public int price;
	public float health = 100;

	public GameObject GetGameObject() {
		return gameObject;
	}

	public int GetPrice() {
		return price;
	}

	public bool IsEnemy() {
		return isEnemy;
	}

	/// <summary>
	/// At 0 health the object reports its death, explodes and is destroyed.
	/// </summary>
	public void MakeDamage(float value) {
		if (health <= 0) {
			return;
		}
		health -= value;
		if (health <= 0) {
			health = 0;
			WorldManager.instance.ObjectDied(this);
			WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, transform.position, Vector3.one);
			Destroy(gameObject);
		}
	}
}
