/*
 * Links the settings UI to the background music and to values saved in Globals. Start restores the
 * mute state and volume, adds listeners to the slider, the audio toggle and the settings toggle,
 * and stores the instance in the static obj. Slider changes set the music volume and save the
 * value. Toggle changes mute or unmute the music, lock or unlock the slider and save the state.
 * The settings toggle animates a masked panel open or closed over several frames, disabling itself
 * and the chip-select toggle until the animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public AudioSource m_backgroundMusic;
    public Toggle m_audioToggle;
    public Toggle settings;
    public Slider audioSliderObject;
    public RectTransform settingsMask;
    /// <summary>
    /// Static handle set in Start; the last instance to start wins.
    /// </summary>
    public static SoundController obj;

    void Start()
    {
        try
        {
            obj = this;
            // Looks up the toggle by object name and replaces any reference set in the inspector.
            // A NullReferenceException anywhere in this block jumps straight to the catch.
            m_audioToggle = GameObject.Find("AudioToggle").GetComponent<Toggle>();
            m_backgroundMusic.mute = !Globals.m_backgroundMusicState;
            float m_sliderValue = Globals.m_bgMusicSliderValue;
            audioSliderObject.value = m_sliderValue;
            // At startup the saved value goes to the global AudioListener.volume, while later
            // slider moves change only the music source volume through AudioSlider.
            AudioListener.volume = m_sliderValue;
            audioSliderObject.onValueChanged.AddListener(delegate { AudioSliderValueChangeCheck(); });
            m_audioToggle.onValueChanged.AddListener(delegate { AudioToggleValueChanged(m_audioToggle); });
            m_audioToggle.isOn = Globals.m_backgroundMusicState;
            // The RectMask2D is used when every step above succeeded; on failure the catch enables
            // a Mask component instead.
            settingsMask.GetComponent<RectMask2D>().enabled = true;
        }
        catch (NullReferenceException)
        {
            settingsMask.GetComponent<Mask>().enabled = true;
        }
        finally
        {
            // Runs after either path, so the settings toggle is wired even when audio setup
            // stopped part-way.
            settings.onValueChanged.AddListener(delegate { SettingsOnClickHandler(settings); });
            // Setting isOn fires AudioToggleValueChanged when the value changes, which applies the
            // saved music state from Globals.
            m_audioToggle.isOn = Globals.m_backgroundMusicState;
        }
    }

    public void AudioSliderValueChangeCheck()
    {
        AudioSlider(audioSliderObject.value);
        Globals.m_bgMusicSliderValue = audioSliderObject.value;
    }

    public void AudioSlider(float value)
    {
        m_backgroundMusic.volume = value;
    }

    public void AudioToggleValueChanged(Toggle soundtoggle)
    {
        try
        {
            // Kept inside try so that a missing slider does not stop the finally block from saving
            // the state and applying mute.
            audioSliderObject.interactable = soundtoggle.isOn;
        }
        catch (NullReferenceException)
        {
        }
        finally
        {
            Globals.m_backgroundMusicState = soundtoggle.isOn;
            m_backgroundMusic.mute = !soundtoggle.isOn;
        }
    }

    private void SettingsOnClickHandler(Toggle settings)
    {
        // Decodes the current game's lt_type bytes as ASCII and tests only the first character; an
        // empty lt_type makes m_gameCode[0] throw IndexOutOfRangeException.
        string m_gameCode = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        // The click sound plays only on mobile, for game codes starting with 'R', and only when
        // isAmericanRoullete is false.
        if (Globals.isMobile && m_gameCode[0] == 'R' && !Globals.isAmericanRoullete)
        {
            ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
        }
        StartCoroutine(SettingsExpand(settings.isOn, settings));
    }

    IEnumerator SettingsExpand(bool flag, Toggle settings)
    {
        // Both toggles stay locked until the resize loop finishes, so a second click cannot start
        // a competing animation.
        settings.interactable = false;
        if (chipsSelectScript.objChipsSelectScript != null)
        {
            chipsSelectScript.objChipsSelectScript.selectChipToggle.interactable = false;
        }
        if (flag)
        {
            settingsMask.gameObject.SetActive(true);
            if (chipsSelectScript.objChipsSelectScript != null)
            {
                // Opening the settings panel turns off the chip selector.
                chipsSelectScript.objChipsSelectScript.selectChipToggle.isOn = false;
            }
            // Grows sizeDelta.y by 20 per frame until the rect height is at least 300, so it can
            // overshoot. Starting from a height of 10 takes 15 frames and ends at 310.
            while (settingsMask.rect.height < 300f)
            {
                settingsMask.sizeDelta = new Vector2(settingsMask.sizeDelta.x, settingsMask.sizeDelta.y + 20f);
                yield return new WaitForEndOfFrame();
            }
            settings.interactable = true;
            if (chipsSelectScript.objChipsSelectScript != null)
            {
                chipsSelectScript.objChipsSelectScript.selectChipToggle.interactable = true;
            }
        }
        else
        {
            // Shrinks by 20 per frame until the height is 10 or less. The panel is deactivated
            // only after the toggles are unlocked.
            while (settingsMask.rect.height > 10f)
            {
                settingsMask.sizeDelta = new Vector2(settingsMask.sizeDelta.x, settingsMask.sizeDelta.y - 20f);
                yield return new WaitForEndOfFrame();
            }
            settings.interactable = true;
            if (chipsSelectScript.objChipsSelectScript != null)
            {
                chipsSelectScript.objChipsSelectScript.selectChipToggle.interactable = true;
            }
            settingsMask.gameObject.SetActive(false);
        }
    }
}
