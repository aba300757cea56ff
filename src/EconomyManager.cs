/*
 * Holds the crystal balance in a static field that starts at 510, changed through Add, Set and
 * Pay. Pay does not check the balance; HaveEnoughCrystals is a separate test.
 */
using UnityEngine;
using GlobalVars;

public class EconomyManager : MonoBehaviour
{
    static int CrystalsNum = 510;
    public static void AddCrystals(int amount)
    {
        CrystalsNum += amount;
    }
    public static void SetCrystals(int amount)
    {
        CrystalsNum = amount;
    }
    public static void Pay(int cost)
    {
        CrystalsNum -= cost;
        // Every payment shows a red "-cost" message and plays the cash sound.
        MessagePanel.ShowCashMessage("-" + cost, Color.red);
        SFXManager.PlaySFXFor(SFXtype.Cash);
    }
    public static string CrystalsNumString()
    {
        return "" + CrystalsNum;
    }
    public static bool HaveEnoughCrystals(int cost)
    {
        // Example: a balance of 510 and a cost of 510 returns true.
        if (CrystalsNum < cost)
        {
            return false;
        }
        return true;
    }
    public static int GetCrystals()
    {
        return CrystalsNum;
    }
}
