using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Shows notifications and hints on the HUD and hides them again after their duration. The panels
/// must be children of this object, not the object itself. With no NotificationSystem in the
/// scene, or with it inactive, every static call does nothing.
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
        SetShown(NotificationPanel, NotificationTitle, NotificationText, false);
        SetShown(HintPanel, HintTitle, HintText, false);
    }

    private void OnDisable()
    {
        // Disabling stops the hide coroutines, so whatever shows is hidden now instead of staying
        // up when the object comes back.
        notificationRoutine = null;
        hintRoutine = null;
        SetShown(NotificationPanel, NotificationTitle, NotificationText, false);
        SetShown(HintPanel, HintTitle, HintText, false);
    }

    /// <summary>
    /// Shows title and text for duration seconds of real time, replacing any notification still
    /// showing.
    /// </summary>
    public static void SendNotification(string title, string text, float duration = 4f)
    {
        if (instance == null || !instance.isActiveAndEnabled)
        {
            return;
        }
        NotificationSystem n = instance;
        SetTexts(n.NotificationTitle, n.NotificationText, title, text);
        SetShown(n.NotificationPanel, n.NotificationTitle, n.NotificationText, true);
        if (n.notificationRoutine != null)
        {
            n.StopCoroutine(n.notificationRoutine);
        }
        n.notificationRoutine = n.StartCoroutine(n.HideAfter(duration, false));
    }

    /// <summary>
    /// Shows the hint's title and text for duration seconds of real time, replacing any hint
    /// still showing. The two flags are true for gameplay hints (hint signs, collectibles) and
    /// false for the save-wipe warning; what they switch can't be told from the callers, so they
    /// change nothing yet.
    /// </summary>
    public static void Showhint(string title, string text, float duration, bool firstFlag, bool secondFlag)
    {
        if (instance == null || !instance.isActiveAndEnabled)
        {
            return;
        }
        NotificationSystem n = instance;
        SetTexts(n.HintTitle, n.HintText, title, text);
        SetShown(n.HintPanel, n.HintTitle, n.HintText, true);
        if (n.hintRoutine != null)
        {
            n.StopCoroutine(n.hintRoutine);
        }
        n.hintRoutine = n.StartCoroutine(n.HideAfter(duration, true));
    }

    /// <summary>
    /// Hides the hint at once.
    /// </summary>
    public static void ClearHint()
    {
        if (instance == null)
        {
            return;
        }
        NotificationSystem n = instance;
        if (n.hintRoutine != null)
        {
            n.StopCoroutine(n.hintRoutine);
            n.hintRoutine = null;
        }
        SetShown(n.HintPanel, n.HintTitle, n.HintText, false);
    }

    IEnumerator HideAfter(float duration, bool hint)
    {
        // Real time, so a paused game (timeScale 0) still hides it.
        yield return new WaitForSecondsRealtime(duration);
        if (hint)
        {
            hintRoutine = null;
            SetShown(HintPanel, HintTitle, HintText, false);
        }
        else
        {
            notificationRoutine = null;
            SetShown(NotificationPanel, NotificationTitle, NotificationText, false);
        }
    }

    static void SetTexts(TextMeshProUGUI titleText, TextMeshProUGUI bodyText, string title, string text)
    {
        if (titleText != null)
        {
            titleText.text = title;
        }
        if (bodyText != null)
        {
            bodyText.text = text;
        }
    }

    /// <summary>
    /// Turns the panel on or off; without a panel the two texts' objects are turned instead.
    /// </summary>
    static void SetShown(GameObject panel, TextMeshProUGUI titleText, TextMeshProUGUI bodyText, bool shown)
    {
        if (panel != null)
        {
            panel.SetActive(shown);
            return;
        }
        if (titleText != null)
        {
            titleText.gameObject.SetActive(shown);
        }
        if (bodyText != null)
        {
            bodyText.gameObject.SetActive(shown);
        }
    }
}
