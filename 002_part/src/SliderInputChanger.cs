/*
 * Drives one settings slider whose meaning is set by m_ChangeType. DeadZone and Value read and
 * write fields of binding m_bindingIndex on input actions from the input manager, while
 * Sensitivity, CamSensitivity and CamSpeed store the raw slider value in PlayerPrefs under the
 * action name and then ask a PlayerBinput or HedgeCamera in the scene to call GetNewSens. OnEnable
 * loads the current value into the slider and label using only the first action name; OnChange
 * writes every listed name, except in CamSpeed mode. The label shows the applied value, which is
 * the slider value times ValueMultiplier.
 */
using Luminosity.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class SliderInputChanger : MonoBehaviour
{

    public enum ChangeType {DeadZone, Sensitivity, CamSensitivity, Value, CamSpeed}

    public ChangeType m_ChangeType;
    
    [SerializeField] string m_controlSchemeName;
    [SerializeField] string[] m_inputActionName;
    [SerializeField] int m_bindingIndex;
    public TextMeshProUGUI info;
    public float ValueMultiplier;
    Slider ui_Slider;
    InputAction m_inputAction;
    InputBinding m_inputBinding;

    private void OnEnable()
    {
        ui_Slider = GetComponent<Slider>();
        // Only these two modes touch an input binding, so only they need the action looked up.
        if (m_ChangeType == ChangeType.DeadZone || m_ChangeType == ChangeType.Value)
        {
            m_inputAction = InputManager.GetAction(m_controlSchemeName, m_inputActionName[0]);
            m_inputBinding = m_inputAction.Bindings[m_bindingIndex];
        }

        if (m_ChangeType == ChangeType.DeadZone)
        {
            // The slider holds the stored value divided by ValueMultiplier, e.g. a dead zone of
            // 0.3 with multiplier 2 puts the slider at 0.15, so ValueMultiplier must not be 0
            // here.
            ui_Slider.value = (m_inputBinding.DeadZone / ValueMultiplier);
            info.text = m_inputBinding.DeadZone.ToString("F2");
        }

        if (m_ChangeType == ChangeType.Value)
        {
            ui_Slider.value = (m_inputBinding.Sensitivity / ValueMultiplier);
            info.text = m_inputBinding.Sensitivity.ToString("F2");
        }

        if (m_ChangeType == ChangeType.Sensitivity || m_ChangeType == ChangeType.CamSensitivity)
        {
            // A missing key is seeded, with 0 for Sensitivity and 0.5 for CamSensitivity, so the
            // read below returns that default.
            if (!PlayerPrefs.HasKey(m_inputActionName[0]))
            {
                if (m_ChangeType == ChangeType.Sensitivity)
                {
                    
                    PlayerPrefs.SetFloat(m_inputActionName[0], 0f);
                }
                else
                {
                    PlayerPrefs.SetFloat(m_inputActionName[0], 0.5f);
                }
            }

            ui_Slider.value = PlayerPrefs.GetFloat(m_inputActionName[0]);
            info.text = (ui_Slider.value * ValueMultiplier).ToString("F2");
        }

        if (m_ChangeType == ChangeType.CamSpeed)
        {
            // CamSpeed defaults to 0.2 without writing the key.
            ui_Slider.value = PlayerPrefs.GetFloat(m_inputActionName[0],0.2f);
            info.text = (ui_Slider.value * ValueMultiplier).ToString("F2");
        }
    }

    public void OnChange(float value)
    {
        if (m_ChangeType == ChangeType.DeadZone)
        {

            // The same binding index and multiplier apply to every listed action, e.g. slider 0.15
            // with multiplier 2 sets a dead zone of 0.3 on each.
            for (int i = 0; i < m_inputActionName.Length; i++)
            {
                m_inputAction = InputManager.GetAction(m_controlSchemeName, m_inputActionName[i]);
                m_inputBinding = m_inputAction.Bindings[m_bindingIndex];

                m_inputBinding.DeadZone = (value * ValueMultiplier);
            }

            info.text = (value * ValueMultiplier).ToString("F2");
        }

        if (m_ChangeType == ChangeType.Value)
        {

            for (int i = 0; i < m_inputActionName.Length; i++)
            {
                m_inputAction = InputManager.GetAction(m_controlSchemeName, m_inputActionName[i]);
                m_inputBinding = m_inputAction.Bindings[m_bindingIndex];

                m_inputBinding.Sensitivity = (value * ValueMultiplier);
            }


            info.text = (value * ValueMultiplier).ToString("F2");
        }

        if (m_ChangeType == ChangeType.Sensitivity)
        {
            for (int i = 0; i < m_inputActionName.Length; i++)
            {
                PlayerPrefs.SetFloat(m_inputActionName[i], value);
            }

            // Prefs are written first, so they already hold the new value when GetNewSens runs;
            // with no PlayerBinput in the scene only the saved value changes.
            PlayerBinput Player = FindObjectOfType<PlayerBinput>();

            if (Player != null)
            {
                Player.GetNewSens();
            }

            info.text = (value * ValueMultiplier).ToString("F2");
        }

        if (m_ChangeType == ChangeType.CamSensitivity)
        {
            for (int i = 0; i < m_inputActionName.Length; i++)
            {
                PlayerPrefs.SetFloat(m_inputActionName[i], value);
            }

            HedgeCamera hedgCam = FindObjectOfType<HedgeCamera>();

            if (hedgCam != null)
            {
                hedgCam.GetNewSens();
            }

            info.text = (value * ValueMultiplier).ToString("F2");
        }

        if (m_ChangeType == ChangeType.CamSpeed)
        {
            // Unlike the sensitivity modes, only the first action name is written.
            PlayerPrefs.SetFloat(m_inputActionName[0], value);

            HedgeCamera hedgCam = FindObjectOfType<HedgeCamera>();

            if (hedgCam != null)
            {
                hedgCam.GetNewSens();
            }

            info.text = (value * ValueMultiplier).ToString("F2");
        }

    }
    
}
