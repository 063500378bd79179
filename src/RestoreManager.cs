/*
 * Applies restored purchases. Each handler calls the matching UserDataManager setter only when its
 * result flag is true, the same setters Purchaser.ProcessPurchase uses. A false result changes
 * nothing.
 */
using System;
using UnityEngine;

public class RestoreManager : MonoBehaviour
{
    public static RestoreManager Instance;

    private void Awake()
    {
        // If several instances exist, the last one to wake wins.
        Instance = this;
    }

    public void OnDoubleCoin(bool _result)
    {
        if (_result)
        {
            UserDataManager.Instance.SetDoubleCoin();
        }
    }
    public void OnUniquePack(Boolean _result)
    {

        if (_result)
        {
            UserDataManager.Instance.SetUniquePack();
        }
    }

    public void OnLegendaryPack(bool _result)
    {
        if (_result)
        {
            UserDataManager.Instance.SetLegendaryPack();
        }
    }

    public void OnNoAds(bool _result)
    {
        if (_result)
        {
            UserDataManager.Instance.SetNoAds();
        }
    }
}
