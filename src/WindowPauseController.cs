/*
 * Drives the single pause and settings popup, found in the scene or instantiated from Resources on
 * first use. Static Show stores a close callback and picks settings mode or pause mode.
 * HideInstance, GoHangar and RestoreRestart each invoke that callback at most once before hiding.
 * The sliders and the inverse toggle write straight to the sound manager, PlayerPrefs and the
 * joystick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class WindowPauseController : MonoBehaviour
{

    /// <summary>
    /// Static so the close callback stored by Show can be used by the static HideInstance, which
    /// clears it once invoked.
    /// </summary>
    static Action onClose;
    static WindowPauseController instance = null;

    public Text headText;
    public Text priceRestart;
    public Text continueText;
    public GameObject popupRepeat;
    public GameObject popupLeave;
    public Slider music;
    public Slider sound;
    public Toggle inverseControl;

    private void Awake()
    {
        GeneratePause();
        // Hide also plays the click sound and invokes any onClose still stored.
        Hide();
    }

    public static void Show(Action onClose = null, bool start = false)
    {
        GeneratePause();

        if (instance != null)
        {
            instance.priceRestart.text = Constants.fuelToStart.ToString();
            WindowPauseController.onClose = onClose;
            instance.gameObject.SetActive(true);

            // A stored 1 turns the toggle on; the default 0 leaves it off.
            instance.inverseControl.isOn = PlayerPrefs.GetInt("inverse", 0) == 0 ? false : true;

            // Settings mode hides the restart and leave popups and labels the close button OK;
            // pause mode shows both popups and a continue label.
            if (start) {
                instance.headText.text = Localizator.s("head_settings");
                instance.popupRepeat.SetActive(false);
                instance.popupLeave.SetActive(false);
                instance.continueText.text = Localizator.s("button_ok");
            }
            else
            {
                instance.headText.text = Localizator.s("head_pause");
                instance.popupRepeat.SetActive(true);
                instance.popupLeave.SetActive(true);
                instance.continueText.text = Localizator.s("continue");
            }
        }
    }

    public void Hide()
    {
        HideInstance();
    }

    public static void HideInstance()
    {
        Dordevel.SoundManager.Play("click");
        if (onClose != null)
            onClose.Invoke();
        onClose = null;

        if (instance != null)
            instance.gameObject.SetActive(false);
    }

    public void HideButtons()
    {
        popupRepeat.SetActive(false);
        popupLeave.SetActive(false);
    }

    public void ShowButtons()
    {
        popupRepeat.SetActive(true);
        popupLeave.SetActive(true);
    }

    public void GoHangar()
    {
        if (onClose != null)
            onClose.Invoke();
        // Cleared so that Hide does not invoke it a second time.
        onClose = null;

        Hide();
        Dordevel.SoundManager.Play("click");

        WorldManager.instance.GoHangar();

        Analytics.LogEvent("Pause_GoHangarClick", null);
    }

    public void OnToggle()
    {
        // On stores 1 and sets the joystick's inverse to 1; off stores 0 and sets it to -1.
        PlayerPrefs.SetInt("inverse", (instance.inverseControl.isOn ? 1 : 0));

        VirtualJoystick j = FindObjectOfType<VirtualJoystick>();
        if(j != null)
            j.inverse = instance.inverseControl.isOn ? 1 : -1;

        Analytics.LogEvent("ToggleControleInverse", new Dictionary<string, object>
        {
            {"NewValue", instance.inverseControl.isOn.ToString()}
        });
    }

    public void RestoreRestart()
    {
        if (onClose != null)
            onClose.Invoke();
        onClose = null;

        Hide();
        Dordevel.SoundManager.Play("click");

        WorldManager.instance.RestoreRestart();

        Analytics.LogEvent("Pause_RestartClick", null);
    }

    /// <summary>
    /// Resolves the instance once, searching the scene before loading the prefab, and refreshes
    /// both sliders from the current sound levels on every call.
    /// </summary>
    public static void GeneratePause()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<WindowPauseController>();
            if (instance == null)
            {
                var controller = (GameObject)Instantiate(Resources.Load("UI/PauseScreen"));
                instance = controller.GetComponent<WindowPauseController>();
            }
        }

        instance.music.value = Dordevel.SoundManager.GetMusicLevel();
        instance.sound.value = Dordevel.SoundManager.GetSoundLevel();
    }

    public void OnMusicChanged()
    {
        Dordevel.SoundManager.SetMusicLevel(music.value);
    }

    public void OnSoundChanged()
    {
        Dordevel.SoundManager.SetSoundLevel(sound.value);
    }
}
