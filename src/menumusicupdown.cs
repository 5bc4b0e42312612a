/*
 * Provides two independent mute toggles for UI buttons. change flips the main AudioSource and
 * swaps SoundButton's sprite, while change2 flips the weapon, remu and xiaoguai sources together
 * and swaps audioButton's sprite. isup and isup2 record each toggle's state and start true, so the
 * first call of each mutes. The icon sprites are loaded by name from a Resources folder on every
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class menumusicupdown : MonoBehaviour
{
	public bool isup = true;
	public bool isup2 = true;
	public GameObject SoundButton;
    public GameObject audioButton;
	public AudioSource mainaudio;
	public AudioSource remuaudio;
	public AudioSource remuweapon;
	public AudioSource xiaoguai;
	public AudioSource xiaoguai2;
	public AudioSource xiaoguai3;
	public AudioSource xiaoguai4;
	public AudioSource xiaoguai5;
	public AudioSource xiaoguai51;
	public AudioSource xiaoguai52;
	public AudioSource xiaoguai53;


	/// <summary>
	/// Each call flips between muted with the dim icon and unmuted with the normal icon; isup and
	/// mute are set together so that the icon and the sound stay in agreement.
	/// </summary>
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

	/// <summary>
	/// All ten sources get the same mute value in one call, so every one of those fields must be
	/// assigned or the call throws partway through.
	/// </summary>
	public void change2()
	{
		if (isup2)
		{
			audioButton.GetComponent<Button>().image.sprite =
				Resources.Load<Sprite>("音符暗");
			isup2 = false;
			remuweapon.mute = true;
			remuaudio.mute = true;
			xiaoguai.mute = true;
			xiaoguai2.mute=true;
			xiaoguai3.mute=true;
			xiaoguai4.mute=true;
			xiaoguai5.mute=true;
			xiaoguai51.mute=true;
			xiaoguai52.mute=true;
			xiaoguai53.mute=true;
		}
		else
		{
			audioButton.GetComponent<Button>().image.sprite =
				Resources.Load<Sprite>("音符");
			isup2 = true;
			remuweapon.mute = false;
			remuaudio.mute = false;
			xiaoguai.mute = false;
			xiaoguai2.mute=false;
			xiaoguai3.mute=false;
			xiaoguai4.mute=false;
			xiaoguai5.mute=false;
			xiaoguai51.mute=false;
			xiaoguai52.mute=false;
			xiaoguai53.mute=false;
		}
	}
}
