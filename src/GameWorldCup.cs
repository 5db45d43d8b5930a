using UnityEngine;

/// <summary>
/// The world-cup match: whether it was continued, and how many times.
/// </summary>
public class GameWorldCup : MonoBehaviour {
    public static bool m_sbLbContinue = false;
    public static int m_siContinueCount = 0;
}
