/*
 * Shows the player's currency count in a UI text, refreshing it on enable and on each
 * currency-change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyView : MonoBehaviour
{
    [SerializeField] private Text _currencyValue;

    /// <summary>
    /// The handler stays subscribed for the object's whole life, so updates arrive while it is
    /// disabled too; OnDestroy removes it from the static event.
    /// </summary>
    private void Awake()
    {
        PlayerStatisticsHandler.OnCurrencyCountChanged += SetCurrencyValue;
    }

    private void OnEnable()
    {
        SetCurrencyValue();   
    }

    private void OnDestroy()
    {
        PlayerStatisticsHandler.OnCurrencyCountChanged -= SetCurrencyValue;
    }

    private void SetCurrencyValue()
    {
        _currencyValue.text = PlayerStatisticsHandler.GetCurrencyCount().ToString();
    }
}
