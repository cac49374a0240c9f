/*
 * Plays the effect sources by index, and drops or restores the volume of both music tracks at
 * once, so the level holds whichever track is playing.
 */
using UnityEngine;

namespace BE{
	/// <summary>
	/// Plays the game's sounds and switches between the normal and the event music.
	/// </summary>
	public class BEUtil : MonoBehaviour {

		public static BEUtil _instance;
		public AudioSource[] sounds;
		public AudioSource normalMusic;
		public AudioSource eventMusic;
		public float musicVolume = 1.0F;
		public float lowMusicVolume = 0.2F;

		public static BEUtil instance{
			get{
				return _instance;
			}
		}

		void Awake(){
			_instance = this;
		}

		public void SoundPlay(int index){
			// The index must lie within sounds; with six sources that is 0 to 5.
			sounds[index].Play();
		}

		public void PlayNormalMusic(){
			eventMusic.Stop();
			normalMusic.Play();
		}

		public void PlayEventMusic(){
			normalMusic.Stop();
			eventMusic.Play();
		}

		public void MusicVolumeSlowDown(){
			normalMusic.volume = lowMusicVolume;
			eventMusic.volume = lowMusicVolume;
		}

		public void MusicVolumeGrowUp(){
			normalMusic.volume = musicVolume;
			eventMusic.volume = musicVolume;
		}
	}
}
