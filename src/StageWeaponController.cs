/*
 * Builds the scrolling weapon shop list, handles weapon purchases and runs tutorial steps 2 and 3.
 * Init caches a cell prefab from Resources and its child texts and images. InvalidateViews writes
 * one weapon's data into that prefab, clones it under WeaponInner and repeats for each weapon, so
 * each clone keeps the values set just before it was made. Show styles the header and Next button
 * owned by WindowMainController and rebuilds the list, and a successful BuyWeapon rebuilds it
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;
using UnityEngine.Analytics;

public class StageWeaponController : IWindow
{
    /// <summary>
    /// Cell prefab from Resources; the fields below point at its children, not at any clone, so
    /// changing them only affects cells created afterwards.
    /// </summary>
    private GameObject WeaponObject;

    /// <summary>
    /// Container the cells are cloned into; DestroyViews empties it and the tutorial code finds
    /// cells in it by name.
    /// </summary>
    public GameObject WeaponInner;

    private Text WeaponName;

    private Text WeaponDescr;

    private Text WeaponPrice;

    private Text WeaponBuyText;
    private Text WeaponBuyed;
    private Text WeaponCount;

    private Image WeaponImg;

    private Image WeaponBuyImg;

    private GameObject WeaponBuy;

    public static StageWeaponController instance = null;

    public ScrollRect Scroll;

	public override void Init() {
        instance = this;

        WeaponObject = Resources.Load("UI/WeaponCell") as GameObject;
        WeaponInner = SFun.getChildGameObject(gameObject, "weapon_inner");

        WeaponName = SFun.getChildGameObject(WeaponObject, "weapon_cell_name").GetComponent<Text>();
        WeaponDescr = SFun.getChildGameObject(WeaponObject, "weapon_cell_descr").GetComponent<Text>();
        WeaponPrice = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy_price").GetComponent<Text>();
        WeaponCount = SFun.getChildGameObject(WeaponObject, "weapon_cell_count").GetComponent<Text>();
        WeaponBuyText = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy_text").GetComponent<Text>();
        WeaponImg = SFun.getChildGameObject(WeaponObject, "weapon_cell_img").GetComponent<Image>();
        WeaponBuyImg = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy_icon").GetComponent<Image>();
        WeaponBuy = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy");
        WeaponBuyed = SFun.getChildGameObject(WeaponObject, "weapon_cell_buyed").GetComponent<Text>();

        Scroll = SFun.getChildGameObject(gameObject, "weapon_scroll").GetComponent<ScrollRect>();
    }

    public override void Show() {
        gameObject.SetActive(true);

        WindowMainController.instance.GeneralTextMission.SetActive(false);
        WindowMainController.instance.GeneralText.SetActive(true);
        //top
        WindowMainController.instance.TopWeapon.color = WindowMainController.instance.TopColorActive;
        WindowMainController.instance.TopWeapon.fontSize = WindowMainController.instance.TopSizeActive;
        WindowMainController.instance.TopWeapon.font = WindowMainController.instance.TopFontActive;

        WindowMainController.instance.ButtonNextText.GetComponent<Text>().text = SFun.FirstLetterToUpper(Localizator.s("button_next"));
        WindowMainController.instance.ButtonNextText.GetComponent<Text>().color = WindowMainController.instance.ButtonOrigColor;
        WindowMainController.instance.ButtonNext.GetComponent<Image>().sprite = WindowMainController.instance.ButtonOrigImg;

        WindowMainController.instance.ButtonNextIcon.SetActive(false);
        WindowMainController.instance.ButtonNextPrice.SetActive(false);
        WindowMainController.instance.ButtonNext.SetActive(true);
        WindowMainController.instance.ButtonNextArrow.SetActive(true);

        WeaponList.SetDefaults();
        InvalidateViews();

        // The tutorial counts as finished once currentTutor reaches maxTutor. Otherwise this
        // window runs step 2: it returns any objects the tutorial still holds, scrolls the list
        // and lifts three targets, the last being cell 3.
        if(GameController.instance.tutor.currentTutor >= GameController.instance.tutor.maxTutor)
            WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("hangar_general"));
        else
        {
            WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_2"));

            GameController.instance.tutor.Close(false);
            Scroll.verticalNormalizedPosition = 0.58f;
            GameController.instance.tutor.Show(2, WindowMainController.instance.gameObject, "main_img", new Vector2(1f,1f), new Vector2(-100f,0f));
            GameController.instance.tutor.Show(2, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f,1f), new Vector2(-100f,0f));
            GameController.instance.tutor.Show(2, WindowMainController.instance.gameObject, "weapon_num3", new Vector2(1.5f, 1f), new Vector2(1072f, -331f));

            StartCoroutine(Wt());

            Analytics.LogEvent("tutorial_1", null);
        }
    }

    /// <summary>
    /// Waits one frame, rebuilds the list and makes the new weapon_num3 cell under WeaponInner
    /// fully transparent; BuyWeapon sets its alpha back to 1 when step 2 ends.
    /// </summary>
    private IEnumerator Wt()
    {
        yield return null;

        instance.InvalidateViews();
        SFun.getChildGameObject(instance.WeaponInner, "weapon_num3").GetComponent<CanvasGroup>().alpha = 0f;
    }

    public void DestroyViews()
    {
        SFun.DestroyChildren(WeaponInner.transform);
    }

    public void InvalidateViews()
    {
        DestroyViews();

        for (int i = 0; i < WeaponList.GetCount(); i++) //для каждего оружия
        {
            WeaponName.text = WeaponList.GetName(i);
            WeaponDescr.text = WeaponList.GetDescr(i);
            WeaponCount.text = WeaponList.GetCountText(i);
            WeaponPrice.text = WeaponList.GetPriceText(i);
            WeaponImg.sprite = WeaponList.GetSprite(i);
            WeaponBuyed.text = WeaponList.GetBuyedText(i);
            WeaponBuyText.text = WeaponList.GetBuyText(i);
            WeaponBuyImg.sprite = WeaponList.GetMoneySprite(i);

            // A bought weapon shows the bought label and hides the buy section, so the activeSelf
            // check below leaves its button without a click handler.
            if (WeaponList.isBuyed(i)) {
                WeaponBuy.SetActive(false);
                WeaponBuyed.enabled = true;
            }
            else {
                WeaponBuy.SetActive(true);
                WeaponBuyed.enabled = false;
            }

            // The clone copies the prefab with the texts and sprites just assigned, so those
            // assignments must come before Instantiate.
            GameObject WeaponNew =
              Instantiate(WeaponObject, WeaponObject.transform.position, WeaponObject.transform.rotation);
            
            WeaponNew.transform.SetParent(WeaponInner.transform);
            // Scale is reset to 1 after SetParent, which keeps world scale by default and could
            // otherwise leave the cell resized by the container.
            WeaponNew.transform.localScale = new Vector3(1, 1, 1);
            // Names built from the index, such as weapon_num3, are what the tutorial and Wt search
            // for.
            WeaponNew.name = "weapon_num" + i;

            // Copied into a local so each lambda captures its own index; capturing the loop
            // variable i would give every button the final value of i.
            int clickedWeapon = i;
            if(WeaponBuy.activeSelf)
                WeaponNew.GetComponentInChildren<Button>().onClick.AddListener(() => BuyWeapon(clickedWeapon));
        }
    }

    public void BuyWeapon(int wp)
    {
        // During tutorial step 2 any buy click moves to step 3. The lifted targets are returned,
        // three new ones including the Next button are lifted, and money equal to the RocketSimple
        // price is added before the purchase attempt below.
        if (GameController.instance.tutor.currentTutor == 2)
        {
            GameController.instance.tutor.Close(false);
            GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "main_img", new Vector2(1f,1f), new Vector2(-100f,0f));
            GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f,1f), new Vector2(-100f,0f));
            GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "button_next", new Vector2(2f, 1f), new Vector2(1120f, -600f));
            
            WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_3"));
            PlayerInfo.Add(PlayerInfo.Param.Money, WeaponList.GetPrice(Constants.Weapons.RocketSimple));

            SFun.getChildGameObject(instance.WeaponInner, "weapon_num3").GetComponent<CanvasGroup>().alpha = 1f;

            Analytics.LogEvent("tutorial_2", null);
        }

        //покупаем
        if (ShopWindow.instance.buyer.BuyWeapon(wp))
        {
            // Reached only when the shop buyer reports success; the list records the purchase and
            // is redrawn so this cell shows its bought state.
            WeaponList.Buy(wp);

            //перерисовываем
            InvalidateViews();

            var variants = new[] {"gunclick1", "gunclick2"};
            // Random.Range with ints excludes the upper bound, so idx is 0 or 1 and either click
            // sound is picked.
            var idx = Random.Range(0, variants.Length);
            SoundManager.Play(variants[idx]);

            Analytics.LogEvent("buy_weapon", new Dictionary<string, object>
            {
                {"Weapon", WeaponList.GeCurrentWeapon(wp).ToString()}
            });
        }
        else {
            Dordevel.SoundManager.Play("click");
        }
    }

	/// <summary>
	/// Undoes the active header style set in Show before deactivating the window.
	/// </summary>
	public override void Hide() {
        //top
        WindowMainController.instance.TopWeapon.color = WindowMainController.instance.TopColorNotActive;
        WindowMainController.instance.TopWeapon.fontSize = WindowMainController.instance.TopSizeNotActive;
        WindowMainController.instance.TopWeapon.font = WindowMainController.instance.TopFontNotActive;

        gameObject.SetActive(false);
	}

    public override void OnClose()
    {
    }
}
