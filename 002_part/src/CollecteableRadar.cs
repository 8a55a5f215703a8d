/*
 * Shows a radar for the collectables placed under this object. Each frame it finds the squared
 * distance to the nearest one still showing and asks the pause menu's radar to blip in a colour
 * and at a pace set by the closest range tier it falls in. A static counter method counts the
 * hidden collectables as found and builds the "found/total" text that the UI controller reads.
 * Collectables call that counter when they start and when they are collected, so the text follows
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class CollecteableRadar : MonoBehaviour
{
    public static CollecteableRadar instance;
    private CollecteableScript[] Collecteables;

    [SerializeField]
    private float RangeMagenta;
    [SerializeField]
    private float RangeRed;
    [SerializeField]
    private float RangeYellow;
    [SerializeField]
    private float RangeGreen;
    [SerializeField]
    private float RangeBlue;
    private int currentItemsNo;
    private int maxItemsNo;

    public static string RadarText;

    /// <summary>
    /// Keeps one instance. The radar also removes itself when no GameHandler exists or the radar is
    /// not unlocked.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
           Destroy(this);
        }
        else
        {
            instance = this;
        }

        if (GameHandler.GHInstance == null || GameHandler.GHInstance.RadarAvailiable == false)
        {
            Destroy(this);
        }

        // Only collectables that are children of this object are tracked.
        Collecteables = this.GetComponentsInChildren<CollecteableScript>();
        checkCounter();


    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Starts just past the blue range squared, so nothing blips unless a collectable is inside
        // RangeBlue. All later comparisons use squared lengths, which avoids square roots.
        float distance = RangeBlue * RangeBlue+1f;

        // Find the nearest collectable
        for (int i = 0; i < Collecteables.Length; i++)
        {
            
            // A hidden visual counts as collected and is skipped.
            if (Collecteables[i].ObjectToRotate.gameObject.activeSelf)
            {
                distance = Mathf.Min(distance, (Collecteables[i].transform.position - PlayerBhysics.MasterPlayer.playerPos).sqrMagnitude) ;
            }
        }
        // Take the closest one, Know Colour and speed range and blip it lol
        if (distance < RangeMagenta * RangeMagenta)
        {
            // The first matching tier wins, so the tiers only nest as intended when RangeMagenta <
            // RangeRed < … < RangeBlue. For example, with RangeMagenta 5 and RangeRed 10, a
            // nearest distance of 8 gives 64, which is red. The second argument is the pulse
            // length in seconds, so the blips get faster as the player gets closer.
            PauseController.instance.Radar.Blip(Color.magenta, .25f);

        } else if (distance < RangeRed * RangeRed)
        {
            PauseController.instance.Radar.Blip(Color.red, .5f);

        }
        else if (distance < RangeYellow * RangeYellow)
        {
            PauseController.instance.Radar.Blip(Color.yellow, 1.0f);

        }
        else if (distance < RangeGreen * RangeGreen)
        {
            PauseController.instance.Radar.Blip(Color.green, 2f);

        }
        else if (distance < RangeBlue * RangeBlue)
        {
            PauseController.instance.Radar.Blip(Color.cyan, 3f);

        }



    }
    /// <summary>
    /// Counts the hidden collectables as found. With 5 children of which 2 are hidden, the text is
    /// "Secrets &lt;br&gt;2/5", and &lt;br&gt; breaks the line in TextMeshPro. If there is no radar
    /// instance, the call returns early and RadarText is left unchanged.
    /// </summary>
    public static void checkCounter()
    {

        if (instance == null)
        {
            return;
        }


        instance.maxItemsNo = instance.Collecteables.Length;
        instance.currentItemsNo = 0;

        for (int i = 0; i < instance.Collecteables.Length; i++)
        {
            if (!instance.Collecteables[i].ObjectToRotate.gameObject.activeSelf)
            {
                instance.currentItemsNo++;
            }
        }

        RadarText = "Secrets <br>" + instance.currentItemsNo + "/" + instance.maxItemsNo;


        // The text can be built before the pause menu exists. Its Start reads RadarText later.
        if (PauseController.instance == null) return;
        PauseController.instance.Radar.Updatetext();
    }


}
