/*
 * Fills one tournament entry: its title, result icon, unlock price and reward, whether it is
 * locked, and which buttons show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TournamentView
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Image _resultIcon;

    [SerializeField]
    private Text _priceToUnlock;
    [SerializeField]
    private Text _reward;

    [SerializeField]
    private GameObject _lockedPanel;

    [SerializeField]
    private Button _playButton;

    [SerializeField]
    private Button _unlockButton;

    public void SetTitle(string title)
    {
        _title.text = title;
    }

    public void SetResultIcon(Sprite sprite)
    {
        _resultIcon.sprite = sprite;
    }

    public void SetPrice(int price)
    {
        _priceToUnlock.text = price.ToString();
    }

    public void SetReward(int reward)
    {
        _reward.text = reward.ToString();
    }

    /// <summary>
    /// Keeps the result icon and the locked panel opposite, so true shows the lock and hides the
    /// icon.
    /// </summary>
    public void SetLockedPanelActive(bool state)
    {
        _resultIcon.gameObject.SetActive(!state);
        _lockedPanel.SetActive(state);
    }

    /// <summary>
    /// Shows or hides the button's GameObject rather than changing whether it is interactable.
    /// </summary>
    public void SetPlayButtonState(bool state)
    {
        _playButton.gameObject.SetActive(state);
    }

    public void SetUnlockButtonState(bool state)
    {
        _unlockButton.gameObject.SetActive(state);
    }
}
