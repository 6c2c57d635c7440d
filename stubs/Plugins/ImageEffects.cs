// Stand-ins of the camera image effects the game used (Vignetting, CameraMotionBlur,
// AntialiasingAsPostEffect): plain behaviours that can be switched on and off; nothing is rendered.
using UnityEngine;

public class Vignetting : MonoBehaviour { }

public class CameraMotionBlur : MonoBehaviour { }

public class AntialiasingAsPostEffect : MonoBehaviour { }
