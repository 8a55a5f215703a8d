/*
 * Plays one of several assigned clips on the object's AudioSource when its public Event methods
 * are called. The two idle methods leave their clip alone if it is already playing, and loop
 * according to isIdleLoop. The others always restart their clip and play it once without looping.
 * A call whose clip is unassigned does nothing.
 */
using UnityEngine;

public class SimpleSoundController : MonoBehaviour
{
    AudioSource source;

    [SerializeField]
    private bool isIdleLoop;
    [SerializeField] 
    AudioClip Idle;
    [SerializeField]
    AudioClip Idle2;
    [SerializeField]
    AudioClip Die;
    [SerializeField]
    AudioClip Notice;
    [SerializeField]
    AudioClip Action1;
    [SerializeField]
    AudioClip Action2;
    [SerializeField]
    AudioClip Action3;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void EventIdle()
    {
        if (Idle != null)
        {
            // Skipping the restart means repeated idle calls don't jump the sound back to its
            // beginning.
            if (!(source.isPlaying && source.clip == Idle))
            {
                source.loop = isIdleLoop;
                source.clip = Idle;
                source.Play();
            }
        }
    }

    public void EventIdle2()
    {
        if (Idle2 != null)
        {
            if (!(source.isPlaying && source.clip == Idle2))
            {
                source.loop = isIdleLoop;
                source.clip = Idle2;
                source.Play();
            }
        }
    }


    public void EventDie()
    {
        if (Die != null)
        {
            // Interrupts whatever is playing, including a looping idle clip.
            source.loop = false;
            source.clip = Die;
            source.Play();
        }
    }
    public void EventNotice()
    {
        if (Notice != null)
        {
            source.loop = false;
            source.clip = Notice;
            source.Play();
        }
    }
    public void EventAction1()
    {
        if (Action1 != null)
        {
            source.loop = false;
            source.clip = Action1;
            source.Play();
        }
    }
    public void EventAction2()
    {
        if (Action2 != null)
        {
            source.loop = false;
            source.clip = Action2;
            source.Play();
        }
    }
    public void EventAction3()
    {
        if (Action3 != null)
        {
            source.loop = false;
            source.clip = Action3;
            source.Play();
        }
    }

}
