// Stand-ins for the camera image effects the scripts name (a vignetting effect and two glitch effects).
// Nothing is rendered: they are plain behaviours holding the settings the scripts change.
using System;
using UnityEngine;

[Serializable]
public class Vignetting : MonoBehaviour
{
	public float intensity = 2.5f;
	public float chromaticAberration = 1;
}

[Serializable]
public class GlitchAnalog : MonoBehaviour
{
}

[Serializable]
public class GlitchDigital : MonoBehaviour
{
}
