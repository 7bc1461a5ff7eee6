using System;
using UnityEngine;

public class BulletsManager : MonoBehaviour {

	public void Shot(Vector3 from, Vector3 direction, float damage, int layer, bool isExplosive) {
		Launch("bullet", from, direction.normalized * 100f, damage, layer).explosive = isExplosive;
	}

	/// <summary>
	/// A new projectile object at the place, flying at the velocity.
	/// </summary>
	public static Shell Launch(string name, Vector3 from, Vector3 velocity, float damage, int layer) {
		GameObject shot = new GameObject(name);
		shot.transform.position = from;
		Shell shell = shot.AddComponent<Shell>();
		shell.velocity = velocity;
		shell.damage = damage;
		shell.layer = layer;
		return shell;
	}

	#region CLASS
	/// <summary>
	/// A projectile: moves every frame (falling with gravity, homing on a target when it has one)
	/// and on reaching a destroyable object, or the drone for shots on another layer than 9,
	/// damages it or calls onHit; it is gone after five seconds.
	/// </summary>
	public class Shell : MonoBehaviour {
		public Vector3 velocity;
		public float gravity;
		public Transform target;
		public float damage;
		public int layer;
		public bool explosive;
		public Action<GameObject> onHit;

		float life = 5f;

		void Update() {
			if (target != null) {
				velocity = (target.position - transform.position).normalized * velocity.magnitude;
			}
			velocity.y -= gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
			life -= Time.deltaTime;

			GameObject hit = Reached();
			if (hit != null) {
				if (onHit != null) {
					onHit(hit);
				} else if (hit.GetComponent<IDestroyableEnemy>() != null) {
					hit.GetComponent<IDestroyableEnemy>().MakeDamage(damage);
				} else {
					WorldManager.instance.DroneHit(damage);
				}
				if (explosive) {
					WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, transform.position, Vector3.one);
				}
				Destroy(gameObject);
			} else if (life <= 0) {
				Destroy(gameObject);
			}
		}

		GameObject Reached() {
			if (target != null) {
				return Near(target) ? target.gameObject : null;
			}
			if (layer != 9) {
				IDrone drone = WorldManager.instance.GetDrone();
				return drone != null && Near(drone.transform) ? drone.gameObject : null;
			}
			foreach (IDestroyableEnemy enemy in FindObjectsOfType<IDestroyableEnemy>()) {
				if (Near(enemy.transform)) {
					return enemy.gameObject;
				}
			}
			return null;
		}

		bool Near(Transform other) {
			return Vector3.Distance(other.position, transform.position) < 3f;
		}
	}
	#endregion
}
