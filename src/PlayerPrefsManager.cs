/*
 * Keeps the SFX and music volumes and the slot number in PlayerPrefs and mirrors them into public
 * fields.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour {
	public float Volume;
	public int SlotInUse;
	public float SFXVolume;
	public float MusicVolume;

	void Awake(){
		// GetInt returns 0 for a missing key, so defaults are written on the first play only.
		if(PlayerPrefs.GetInt("FirstPlay") == 0){
			PlayerPrefs.SetFloat("SFXVolume",0.6f);
			PlayerPrefs.SetFloat("MusicVolume",0.5f);
			PlayerPrefs.SetInt("FirstPlay",1);
		}

		// The slot is reset to 0 before it is read, so SlotInUse is always 0 after Awake.
		SeTSlotInUse(0);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		SFXVolume = PlayerPrefs.GetFloat("SFXVolume");
		SlotInUse = PlayerPrefs.GetInt("SlotInUse");
	}


	public void SetSFXVolume(float Volume){

		PlayerPrefs.SetFloat("SFXVolume",Volume);
		// The field is read back from PlayerPrefs, not taken from the argument.
		SFXVolume = PlayerPrefs.GetFloat("SFXVolume");

	}

	public void SetMusicVolume(float Volume){
		
		PlayerPrefs.SetFloat("MusicVolume",Volume);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume");

	}

	public void SeTSlotInUse(int Slot){
		PlayerPrefs.SetInt("SlotInUse",Slot);
	}
}
