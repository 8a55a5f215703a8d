/*
 * Finds the background animator controller and the GameHandler whenever the object is enabled.
 * tauntVoicePlay replaces the current voice with a random taunt, then passes this character's
 * start lines to the LevelSelect in the scene.
 */
using UnityEngine;
using Luminosity.IO.Examples;
using Luminosity.IO;

public class CharacterSelector : MonoBehaviour
{
    public int Character = 1;

    public AnimatorControllerBackground AnimController;
    public GameHandler StageHndl;


    public AudioSource VoicesSource;

    public AudioClip[] TauntsClips;
    public AudioClip[] StartLinesClips;
    // Start is called before the first frame update
    void OnEnable()
    {
        AnimController = FindObjectOfType<AnimatorControllerBackground>();
        StageHndl = FindObjectOfType<GameHandler>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void tauntVoicePlay()
    {
        VoicesSource.Stop();
        Debug.Log("play");
        // Random.Range with integers excludes its maximum, so any index from 0 to Length-1 can be
        // picked; TauntsClips must hold at least one clip.
        int Randomize = Random.Range(0, TauntsClips.Length);
        VoicesSource.clip = TauntsClips[Randomize];
        VoicesSource.Play();

        LevelStartVoice();
    }

    public void LevelStartVoice()
    {
        // A LevelSelect must be present in the scene, or this throws.
        FindObjectOfType<LevelSelect>().StartLinesClips = StartLinesClips;

    }
}
