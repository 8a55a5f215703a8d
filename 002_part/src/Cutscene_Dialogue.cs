/*
 * Pairs a SceneID with a Dialogue that the scene's DialogueManager can start.
 */
using UnityEngine;

public class Cutscene_Dialogue : MonoBehaviour
{
    public int SceneID;
    public Dialogue dialogue;

    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }
}
