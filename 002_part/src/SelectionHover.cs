/*
 * Makes a highlight rectangle follow whichever UI object the event system has selected, easing
 * both its position and its size toward the selection every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectionHover : MonoBehaviour
{
    public EventSystem SysEvent;
    [SerializeField] float Speed, Gap, Extragap;


    private Vector3  newpos;
    float change;

    RectTransform Rect, SelRect;

    void Awake()
    {
        Rect = GetComponent<RectTransform>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up lazily, so the highlight still works when no event system was assigned or the
        // assigned one is gone.
        if (SysEvent == null)
        {
            SysEvent = FindObjectOfType<EventSystem>();
        }
        if (SysEvent != null && SysEvent.currentSelectedGameObject != null)
        {
            SelRect = SysEvent.currentSelectedGameObject.GetComponent<RectTransform>(); 
            newpos = SysEvent.currentSelectedGameObject.transform.position;
            // Unscaled time keeps the highlight moving while Time.timeScale is 0, such as in a
            // paused menu.
            transform.position = Vector3.Lerp(transform.position, newpos, Time.unscaledDeltaTime * Speed);
            Rect.sizeDelta = Vector3.Lerp(Rect.sizeDelta, SelRect.sizeDelta, Time.unscaledDeltaTime * Speed);
        }
    }
}
