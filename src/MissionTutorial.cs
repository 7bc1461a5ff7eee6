using UnityEngine;

/// <summary>
/// Tutorial of a mission: shows the first hint through the fight UI.
/// </summary>
public class MissionTutorial : MonoBehaviour, ITutorialContoller {

	public void Init() {
		WorldManager.instance.fightUI.GetTutorial().Show(new Vector2(0, 300), Vector2.one, Localizator.s("tutorial_mission"), TutorialHighlight.Direction.FromRight);
	}
}
