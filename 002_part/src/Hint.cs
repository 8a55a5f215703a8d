/*
 * A world-space hint marker. Each frame the outer part copies the shared ring rotation and the
 * inner part faces the player's camera. ShowHint plays a sound, shows the title and text with
 * input names substituted for delay seconds, and disables the trigger for the same delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hint : MonoBehaviour
{
    [SerializeField]
    private string Title;

    [SerializeField][TextArea(5,5)]
    private string Text;

    [SerializeField]
    private float delay = 4;

    [SerializeField]
    private Transform Iner;

    [SerializeField]
    private Transform Outer;

    [SerializeField]
    private SphereCollider trigger;

    [SerializeField]
    private AudioSource hintSound;

    private void Update()
    {
        Outer.rotation = RingSync.RingRotation;
        if (PlayerBhysics.MasterPlayer == null)
        {
            return;
        }
        Iner.LookAt(PlayerBhysics.MasterPlayer.Resources.MainCamera.transform.position, Vector3.up);
    }

    public void ShowHint()
    {
        hintSound.Play();
        NotificationSystem.Showhint(InputTextReplacer.ReplaceInputs(Title),
            InputTextReplacer.ReplaceInputs(Text), delay, true, true);
        // Stopping any earlier coroutine keeps a single cooldown running. A repeat call therefore
        // restarts the full delay, and an older coroutine cannot re-enable the trigger early.
        StopAllCoroutines();
        StartCoroutine(Cooldown());
    }

    IEnumerator Cooldown()
    {
        trigger.enabled = false;
        yield return new WaitForSeconds(delay);
        trigger.enabled = true;
    }
}
