/*
 * Drives a background Animator through its "CurrentChar" integer, restoring the last chosen
 * character saved in PlayerPrefs at startup. Moveout and StartLevel set the parameter to 0, Movein
 * restores it, and ChangeChar fires a move-out trigger while saving the new choice.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AnimatorControllerBackground : MonoBehaviour
{
    public Animator BackGround;
    int SelChar;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        BackGround = GetComponent<Animator>();
        // Falls back to 1 when no character has been saved yet.
        SelChar = PlayerPrefs.GetInt("CharacterHistory",1);
        BackGround.SetInteger("CurrentChar", SelChar);


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Moveout()
    {

        BackGround.SetInteger("CurrentChar",0);
    }
    public void StartLevel()
    {

        BackGround.SetInteger("CurrentChar", 0);
    }

    public void Movein()
    {


        BackGround.SetInteger("CurrentChar",SelChar);
    }

    public void ChangeChar(int Value)
    {
        SelChar = Value;
        // Clears any still-pending CharMoveOut so the trigger fires once per change.
        BackGround.ResetTrigger("CharMoveOut");
        BackGround.SetTrigger("CharMoveOut");
        BackGround.SetInteger("CurrentChar", Value);
        PlayerPrefs.SetInt("CharacterHistory",Value);
    }
}
