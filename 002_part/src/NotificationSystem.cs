using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Shows notifications and hints on the HUD and hides them again after their duration. The panels
/// must be children of this object. With no active NotificationSystem in the scene, every static
/// call does nothing.
/// </summary>
public class NotificationSystem : MonoBehaviour
{
    public static NotificationSystem instance;

    [Header("Notification")]
    public GameObject NotificationPanel;
    public TextMeshProUGUI NotificationTitle;
    public TextMeshProUGUI NotificationText;

    [Header("Hint")]
    public GameObject HintPanel;
    public TextMeshProUGUI HintTitle;
    public TextMeshProUGUI HintText;

    Coroutine notificationRoutine, hintRoutine;

    private void Awake()
    {
        instance = this;
        NotificationPanel.SetActive(false);
        HintPanel.SetActive(false);
    }

    public static void SendNotification(string title, string text, float duration = 4f)
    {
        if (instance == null || !instance.isActiveAndEnabled)
            return;
        instance.Show(instance.NotificationPanel, instance.NotificationTitle, instance.NotificationText, ref instance.notificationRoutine, title, text, duration);
    }

    /// <summary>
    /// The two flags are true for gameplay hints (hint signs, collectibles) and false for the
    /// save-wipe warning; what they switch can't be told from the callers, so they change nothing.
    /// </summary>
    public static void Showhint(string title, string text, float duration, bool firstFlag, bool secondFlag)
    {
        if (instance == null || !instance.isActiveAndEnabled)
            return;
        instance.Show(instance.HintPanel, instance.HintTitle, instance.HintText, ref instance.hintRoutine, title, text, duration);
    }

    public static void ClearHint()
    {
        if (instance == null)
            return;
        if (instance.hintRoutine != null)
            instance.StopCoroutine(instance.hintRoutine);
        instance.HintPanel.SetActive(false);
    }

    /// <summary>
    /// Replaces whatever the panel shows, for duration seconds of real time so a paused game
    /// still hides it.
    /// </summary>
    void Show(GameObject panel, TextMeshProUGUI titleText, TextMeshProUGUI bodyText, ref Coroutine routine, string title, string text, float duration)
    {
        titleText.text = title;
        bodyText.text = text;
        panel.SetActive(true);
        if (routine != null)
            StopCoroutine(routine);
        routine = StartCoroutine(HideAfter(panel, duration));
    }

    IEnumerator HideAfter(GameObject panel, float duration)
    {
        yield return new WaitForSecondsRealtime(duration);
        panel.SetActive(false);
    }
}
