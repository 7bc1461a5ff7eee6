/*
 * Show brings up one shared panel with the player's money, premium money and fuel. It reuses the
 * panel it keeps, or finds an active one in the scene, or loads one from Resources/UI/TopPanel. It
 * then copies the current PlayerInfo values into its texts and turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's money, premium money and fuel over a mission's popups.
/// </summary>
public class TopPanel : MonoBehaviour {

	static TopPanel instance = null;

	public Text money;
	public Text premiumMoney;
	public Text fuel;

	public static void Show() {
		if (instance == null) {
			instance = FindObjectOfType<TopPanel>();
			if (instance == null) {
				instance = ((GameObject)Instantiate(Resources.Load("UI/TopPanel"))).GetComponent<TopPanel>();
			}
		}
		instance.money.text = SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.Money));
		instance.premiumMoney.text = SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
		instance.fuel.text = ((int)PlayerInfo.Get(PlayerInfo.Param.CurrentFuel)).ToString();
		instance.gameObject.SetActive(true);
	}
}
