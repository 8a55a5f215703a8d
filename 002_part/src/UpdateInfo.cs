/*
 * Passes pointer-enter and select events on a menu button to whichever of LevelButtonInfo or
 * StoryButtonInfo sits on the same object, so hovering and keyboard focus both refresh the
 * preview.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class UpdateInfo : EventTrigger
{
    LevelButtonInfo LevelInfo;
    StoryButtonInfo Storyinfo;

    private void Awake()
    {
        // Either lookup may be null; each handler checks both, so an object holding both
        // components refreshes twice, with the story info written last.
        LevelInfo = GetComponent<LevelButtonInfo>();
        Storyinfo = GetComponent<StoryButtonInfo>();
        gameObject.AddComponent<EventTrigger>();
    }

    public override void OnPointerEnter(PointerEventData data)
    {
        Debug.Log("OnPointerEnter called.");
        if (LevelInfo != null)
        {
            LevelInfo.ShowInfo();
        }
        if (Storyinfo != null)
        {
            Storyinfo.ShowInfo();
        }
    }

    public override void OnSelect(BaseEventData data)
    {
        Debug.Log("OnSelect called.");
        if (LevelInfo != null)
        {
            LevelInfo.ShowInfo();
        }
        if (Storyinfo != null)
        {
            Storyinfo.ShowInfo();
        }
    }
}
