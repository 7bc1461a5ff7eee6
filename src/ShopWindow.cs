using UnityEngine;
using Dordevel;
using Dordevel.Advertisement;

/// <summary>
/// Pays for purchases and shows the player's money; kept across scenes.
/// </summary>
public class ShopWindow : MonoBehaviour {

	public static ShopWindow instance = null;

	public Buyer buyer = new Buyer();
	public UnityAdvertisments aads;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		aads = transform.GetOrAddComponent<UnityAdvertisments>();
	}

	#region CLASS
	public class Buyer {

		/// <summary>
		/// Writes money and premium money, and the fuel when asked, into the main window's texts.
		/// </summary>
		public void SetValues(bool fuel) {
			WindowMainController.instance.AllMoney.text = SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.Money));
			WindowMainController.instance.PremiumMoney.text = SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
			if (fuel) {
				WindowMainController.instance.Fuel.text = ((int)PlayerInfo.Get(PlayerInfo.Param.CurrentFuel)).ToString();
			}
		}

		/// <summary>
		/// Pays the weapon's price in money or premium money; false when the player can't.
		/// </summary>
		public bool BuyWeapon(int i) {
			PlayerInfo.Param money = WeaponList.isPremium(i) ? PlayerInfo.Param.PremiumMoney : PlayerInfo.Param.Money;
			int price = WeaponList.GetPrice(WeaponList.GeCurrentWeapon(i));
			if (PlayerInfo.Get(money) < price) {
				return false;
			}
			PlayerInfo.Add(money, -price);
			SetValues(false);
			return true;
		}
	}
	#endregion
}
