/*
 * Wraps three static SoundController egg sounds in public instance methods; a corner hit plays the
 * to-fro sound and a bottom hit plays the boing sound.
 */
using UnityEngine;

namespace Velvomex.Renrevel.Iso
{
	public class DragonEggSound : MonoBehaviour 
	{
		public void PlayEggHatchingSound()
		{
			SoundController.PlayEggHatchingSound();
		}

		public void PlayEggCornerHitSound()
		{
			SoundController.PlayEggToFroSound();
		}

		public void PlayEggBottomHitSound()
		{
			SoundController.PlayEggBoingSound();
		}
	}
}
