/*
 * Links a UI toggle to the invert flag of one binding of an input action in InputManager, chosen
 * by control scheme name, action name and binding index. OnEnable shows the current flag on the
 * toggle, and OnToogle writes the toggle's state back to the binding.
 */
using UnityEngine;
using UnityEngine.UI;
using Luminosity.IO;

public class InvertToogleScript : MonoBehaviour
{
    [SerializeField] private string m_controlSchemeName;
    [SerializeField] private string m_inputActionName;
    [SerializeField] private int m_bindingIndex;

    private Toggle ui_toggle;
    private InputAction m_inputAction;
    private InputBinding m_inputBinding;

    void OnEnable()
    {
        ui_toggle = GetComponent<Toggle>();
        m_inputAction = InputManager.GetAction(m_controlSchemeName, m_inputActionName);
        // The index must be within the action's binding list, or this throws.
        m_inputBinding = m_inputAction.Bindings[m_bindingIndex];

        ui_toggle.isOn = m_inputBinding.Invert;
    }

    public void OnToogle(bool isOn)
    {
        // The action and binding are looked up again on each toggle rather than reusing the ones
        // cached in OnEnable.
        m_inputAction = InputManager.GetAction(m_controlSchemeName, m_inputActionName);
        m_inputBinding = m_inputAction.Bindings[m_bindingIndex];
        m_inputBinding.Invert = isOn;
    }

}
