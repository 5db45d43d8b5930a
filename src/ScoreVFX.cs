using UnityEngine;

/// <summary>
/// The score effect shown over the pitch.
/// </summary>
public class ScoreVFX : MonoBehaviour {
}
