using UnityEngine;
using UnityEngine.UI;

public class volumeChange : MonoBehaviour
{
   ///Music Source 
   public AudioSource mainSource;
   /// Volume attached
   public Slider volume;
   /// Sound function
   public void sound()
   {
      // Slider values map straight onto AudioSource.volume, which Unity clamps to 0..1.
      mainSource.volume = volume.value;
   } 
}
