/*
 * Serializable holder for two inspector-assigned UI text fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FriendlyMatchView
{
    [SerializeField] private Text _tempField;
    [SerializeField] private Text _temp_Field;
}
