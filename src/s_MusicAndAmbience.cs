/*
 * Keeps one music player across scenes: the first instance survives loads and later ones destroy
 * their own object. StartPlaying picks the track, stops a different one, and fades the new one in
 * to the music setting; FadeOut fades the current track to silence and stops it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The music, kept across scenes: on a level the track its music names for the difficulty,
/// else the first.
/// </summary>
public class s_MusicAndAmbience : MonoBehaviour {

	public static s_MusicAndAmbience instance;
	public AudioSource[] tracks;

	AudioSource current;

	void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public void StartPlaying() {
		int _track = 0;
		if (s_Level.instance != null) {
			// On a level, the level's music array, indexed by difficulty, names the track.
			_track = s_Level.instance.music[s_Player.saveData.difficulty];
		}
		if (current != null && current != tracks[_track]) {
			current.Stop();
		}
		current = tracks[_track];
		// Stopping earlier fades keeps two fades from pulling one volume opposite ways.
		StopAllCoroutines();
		StartCoroutine(IFade(s_SaveData.music, s_Const.audioFadeInSpeed));
	}

	public void FadeOut() {
		if (current != null) {
			StopAllCoroutines();
			StartCoroutine(IFade(0f, s_Const.audioFadeOutSpeed));
		}
	}

	IEnumerator IFade(float iTarget, float iSpeed) {
		AudioSource _source = current;
		if (!_source.isPlaying) {
			_source.volume = 0f;
			_source.Play();
		}
		// Each step is clamped at the target, so the exact comparison ends the loop.
		while (_source.volume != iTarget) {
			float _step = Time.deltaTime * iSpeed;
			_source.volume = _source.volume < iTarget ? Mathf.Min(iTarget, _source.volume + _step) : Mathf.Max(iTarget, _source.volume - _step);
			yield return null;
		}
		if (iTarget == 0f) {
			_source.Stop();
		}
	}
}
