/*
 * Component holding one conflict row's title text, value text and root GameObject.
 */
using UnityEngine;
using TMPro;

public class DataConflictItem : MonoBehaviour
{
    public TextMeshProUGUI m_titleText;
    public TextMeshProUGUI m_valueText;
    public GameObject m_gameObject;
}
