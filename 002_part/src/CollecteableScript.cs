/*
 * A collectable whose visual child hides once it is taken. At start it hides itself if the
 * GameHandler records this kind and ID as already collected. Hiding is what the radar counts as
 * collected.
 */
using UnityEngine;

public class CollecteableScript : MonoBehaviour
{
  public GameHandler.Collecteable CollecteableKind;
  public int ID;
  public Transform ObjectToRotate;
  private AudioSource sound;
  [SerializeField]
  private ParticleSystem collectEffect;
  void Start()
  {
        // Without a GameHandler, sound stays null, which is why Collect checks it.
        if (GameHandler.GHInstance == null) return;


    sound = GetComponent<AudioSource>();

    switch (CollecteableKind)
    {
      case GameHandler.Collecteable.MetalParts:
        // ID is an index into the GameHandler array for this kind.
        if (GameHandler.GHInstance.MetalPartsCollected[ID])
        {
          ObjectToRotate.gameObject.SetActive(false);
        }
      break;

      case GameHandler.Collecteable.Emerald:
        if (GameHandler.GHInstance.EmeraldsCollected[ID])
        {
          ObjectToRotate.gameObject.SetActive(false);
                }
                break;
      case GameHandler.Collecteable.Emblem:
        if (GameHandler.GHInstance.EmblemsCollected[ID])
        {
          ObjectToRotate.gameObject.SetActive(false);
                }
                break;

    }

        // Refreshes the count after the saved state has been applied.
        CollecteableRadar.checkCounter();

    

    
  }
  void Update()
  {
    // Copies one shared rotation, so all collectables spin in step.
    ObjectToRotate.rotation = RingSync.RingRotation;
  }
  public void Collect()
  {
    // Only the first call hides the item and plays its effects. The counter is refreshed on every
    // call.
    if (ObjectToRotate.gameObject.activeSelf)
    {
      ObjectToRotate.gameObject.SetActive(false);
            if (sound != null) sound.Play();
            collectEffect.Play();
    }

     

        CollecteableRadar.checkCounter();

    }

}
