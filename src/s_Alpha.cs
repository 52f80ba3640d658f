using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fades everything below its object: each renderer and text at its start alpha times Alpha.
/// </summary>
public class s_Alpha : MonoBehaviour {

	// false: look for the renderers and texts again
	public bool initialized = false;

	float alpha = 1f;
	Dictionary<Component, float> startAlphas = new Dictionary<Component, float>();

	public float Alpha {
		get {
			return alpha;
		}
		set {
			alpha = value;
			if (!initialized) {
				Initialize();
			}
			foreach (KeyValuePair<Component, float> _pair in startAlphas) {
				if (_pair.Key is SpriteRenderer _rend) {
					_rend.color = new Color(_rend.color.r, _rend.color.g, _rend.color.b, _pair.Value * alpha);
				} else if (_pair.Key is TMPro.TextMeshPro _txt) {
					_txt.color = new Color(_txt.color.r, _txt.color.g, _txt.color.b, _pair.Value * alpha);
				}
			}
		}
	}

	// iComponent's alpha with the panel fully shown
	public void SetStartAlpha(Component iComponent, float iAlpha) {
		startAlphas[iComponent] = iAlpha;
	}

	// start alphas are read once for each; ones already known keep theirs
	void Initialize() {
		foreach (SpriteRenderer _rend in GetComponentsInChildren<SpriteRenderer>(true)) {
			if (!startAlphas.ContainsKey(_rend)) {
				startAlphas[_rend] = _rend.color.a;
			}
		}
		foreach (TMPro.TextMeshPro _txt in GetComponentsInChildren<TMPro.TextMeshPro>(true)) {
			if (!startAlphas.ContainsKey(_txt)) {
				startAlphas[_txt] = _txt.color.a;
			}
		}
		initialized = true;
	}
}
