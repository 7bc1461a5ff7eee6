using UnityEngine;

namespace Dordevel {

public static class Extensions {

	/// <summary>
	/// The component of the type on the object, added when there is none.
	/// </summary>
	public static T GetOrAddComponent<T>(this Component component) where T : Component {
		T found = component.GetComponent<T>();
		if (found == null) {
			found = component.gameObject.AddComponent<T>();
		}
		return found;
	}
}
}
