using UnityEngine;

/// <summary>
/// The coin balance, kept in PlayerPrefs, and what the main menu announces when coins are given.
/// </summary>
public class Purchaser {
    public static bool m_sbGiveShow = false;
    public static string m_sstrGiveCoinMsg = string.Empty;
    public static int m_siGivenCount = 0;

    const string cstrCoinsKey = "coins";

    /// <summary>
    /// Spends iCoins and returns true, or spends nothing and returns false when the balance is short.
    /// </summary>
    public static bool useCoins(int iCoins)
    {
        int iBalance = PlayerPrefs.GetInt(cstrCoinsKey, 0);
        if (iBalance < iCoins)
        {
            return false;
        }
        PlayerPrefs.SetInt(cstrCoinsKey, iBalance - iCoins);
        PlayerPrefs.Save();
        return true;
    }
}
