using UnityEngine;

public class ExplosionManager : MonoBehaviour {

	public enum Explosion { Big, Cloud }

	/// <summary>
	/// An effect object at the place and scale, destroyed after two seconds.
	/// </summary>
	public void Explode(Explosion explosion, Vector3 pos, Vector3 scale) {
		GameObject effect = new GameObject("explosion_" + explosion);
		effect.transform.position = pos;
		effect.transform.localScale = scale;
		Destroy(effect, 2f);
	}
}
