/*
 * Owns the main hangar frame that the other windows share (header tabs, Next button, money and
 * fuel labels) and regenerates fuel over real time. Update runs SetTime each frame to count the
 * timer down. When the timer reaches zero, AddFuel uses the saved fuel_date to find how many whole
 * 300 second periods have passed, adds one fuel per period up to the hangar maximum and restarts
 * the countdown with the leftover. The date is stored as DateTime.ToBinary text, so time spent
 * with the game closed is counted at the next AddFuel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class WindowMainController : IWindow
{
    public GameObject GeneralText;
    public GameObject GeneralTextMission;
    public Text TopHangar;
    public Text TopWeapon;
    public Text TopMission;
    public Text GeneralName;
    public Color TopColorActive;
    public Color TopColorNotActive;
    public int TopSizeActive;
    public int TopSizeNotActive;
    public Font TopFontActive;
    public Font TopFontNotActive;
    public Sprite ButtonOrigImg;
    public Sprite ButtonNextImg;
    public Color ButtonOrigColor;
    public Color ButtonNextColor;
    public Color MissionLockColor;
    public Color MissionOpenColor;
    public Color MissionCompletedColor;
    public GameObject ButtonBack;
    public GameObject ButtonNext;
    public Text AllMoney;
    public Text PremiumMoney;
    public Text Fuel;
    public Text FuelTime;
    public Text FloatWindowTime;
    public GameObject ButtonNextText;
    public GameObject ButtonNextIcon;
    public GameObject ButtonNextPrice;
    public GameObject ButtonNextArrow;
    public GameObject FloatWindow;

    public Text GeneralMissionHead;
    public Text GeneralStateHead;
    public Text GeneraTaskHead;
    public AutoText GeneralMissionText;
    public AutoText GeneralStateText;
    public AutoText GeneraTaskText;

    /// <summary>
    /// Set in Init; the other windows reach the shared header and buttons through it.
    /// </summary>
    public static WindowMainController instance = null;

    private float timer;
    /// <summary>
    /// Seconds of real time per unit of fuel.
    /// </summary>
    private int timerSec = 300;

	public override void Init() {
        instance = this;

        ButtonNextText.GetComponent<Text>().text = Localizator.s("button_next");
        ButtonNextPrice.GetComponent<Text>().text = Constants.fuelToStart.ToString();
        GeneralName.text = Localizator.s("genegal_name");

        GeneralMissionHead.text = Localizator.s("head_mission") + ":";
        GeneralStateHead.text = Localizator.s("mission_state") + ":";
        GeneraTaskHead.text = Localizator.s("mission_task") + ":";

        TopHangar.text = Localizator.s("head_hangar");
        TopWeapon.text = Localizator.s("head_weapon");
        TopMission.text = Localizator.s("head_mission");
    }

    public override void Show() {
        gameObject.SetActive(true);
        ShopWindow.instance.buyer.SetValues(false);
        AddFuel();
    }

	public override void Hide() {
        gameObject.SetActive(false);
        CloseFloatWindow();
	}

    public override void OnClose()
    { }

    void Update()
    {
        SetTime();
    }

    /// <summary>
    /// While timer is above zero, it is lowered by the frame time and clamped at zero; example:
    /// 125.4 gives minutes 2 and seconds 5, shown as 02:05. Once it is zero AddFuel runs instead,
    /// and while fuel stays full nothing sets the timer again, so that check repeats every frame.
    /// </summary>
    private void SetTime()
    {
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
                timer = 0;
                
            int minutes = Mathf.FloorToInt(timer / 60F);
            int seconds = Mathf.FloorToInt(timer - minutes * 60);
            string niceTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            FuelTime.text = niceTime;
            FloatWindowTime.text = Localizator.s("fuel_free") + "\n<b>" + niceTime + "</b>";
        }
        else
        {
            AddFuel();
        }
    }

    private void AddFuel()
    {
        if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < HangarPrefs.GetValue(PlayerInfo.Param.Fuel))
        {
            // An empty fuel_date means no countdown is running, as after fuel was full, so the
            // countdown starts now.
            if(PlayerPrefs.GetString("fuel_date").Equals(string.Empty))
            {
                PlayerPrefs.SetString("fuel_date", System.DateTime.Now.ToBinary().ToString());
                timer = timerSec;
                FuelTime.enabled = true;
            }
            else
            {
                long lastTime = Convert.ToInt64(PlayerPrefs.GetString("fuel_date"));
                System.DateTime oldDate = System.DateTime.FromBinary(lastTime);
                // The cast binds to TotalSeconds before the division, so both operations use
                // integers; example: 700 s elapsed gives refills 2 and restSec 100.
                int refills = (int)System.DateTime.Now.Subtract(oldDate).TotalSeconds / timerSec;
                int restSec = (int)System.DateTime.Now.Subtract(oldDate).TotalSeconds % timerSec;

                float value = PlayerInfo.Get(PlayerInfo.Param.CurrentFuel);
                if(value > HangarPrefs.GetValue(PlayerInfo.Param.Fuel))
                {
                    FuelTime.enabled = false;
                }
                else if(value < HangarPrefs.GetValue(PlayerInfo.Param.Fuel))
                {
                    // Adds all elapsed whole periods at once, which can pass the maximum before
                    // the cap below.
                    PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, refills);

                    // Fuel is capped at the hangar maximum; once full the countdown is hidden and its
                    // saved time cleared, so time spent full is not counted when fuel is spent.
                    if(PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) >= HangarPrefs.GetValue(PlayerInfo.Param.Fuel))
                    {
                        PlayerInfo.Set(PlayerInfo.Param.CurrentFuel, HangarPrefs.GetValue(PlayerInfo.Param.Fuel));
                        PlayerPrefs.SetString("fuel_date", string.Empty);
                        FuelTime.enabled = false;
                    }
                    else if(PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < HangarPrefs.GetValue(PlayerInfo.Param.Fuel))
                    {
                        PlayerPrefs.SetString("fuel_date", System.DateTime.Now.AddSeconds(-restSec).ToBinary().ToString());
                        // The saved time is set back by the leftover seconds, which are taken off
                        // the next countdown; example: 100 s left over gives 200 s on the timer.
                        timer = timerSec - restSec;
                        FuelTime.enabled = true;
                    }
                }
            }
        }
        else
        {
            FuelTime.enabled = false;
        }

        // The buyer is called with false from Show before this update and with true after it.
        ShopWindow.instance.buyer.SetValues(true);
    }

    public void ShowFloatWindow()
    {
        FloatWindow.SetActive(true);
        // Hidden again 2 seconds later by CloseFloatW.
        StartCoroutine(CloseFloatW(2f));
    }

    public void CloseFloatWindow()
    {
        FloatWindow.SetActive(false);
    }

    private IEnumerator CloseFloatW(float time)
    {
        yield return new WaitForSeconds(time);
        CloseFloatWindow();
    }
}
