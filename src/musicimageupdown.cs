/*
 * Toggles one AudioSource between muted and unmuted and swaps SoundButton's sprite to match; isup
 * starts true, so the first change call mutes and shows the dim icon.
 */
using UnityEngine;
using UnityEngine.UI;
public class musicimageupdown : MonoBehaviour
{
	public bool isup=true;
        public GameObject SoundButton;
        public AudioSource mainaudio;
        public void change()
        {
	        if (isup)
	        {
		        SoundButton.GetComponent<Button>().image.sprite =
			        Resources.Load<Sprite>("音符暗");
		        isup = false;
		        mainaudio.mute = true;
	        }
	        else
	        {
		        SoundButton.GetComponent<Button>().image.sprite =
			        Resources.Load<Sprite>("音符");
		        isup = true;
		        mainaudio.mute = false;
	        }
        }
}
