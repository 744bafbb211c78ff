/*
 * Fills a scrollable conflict screen with one pair of rows per DataConflictInfo, the device value
 * first and the cloud value second. It creates row prefabs only when the pooled list is too short,
 * so rows from earlier calls are reused. Each pair is coloured by comparing its two values, the
 * two timestamps are written, and both choice buttons are rewired. The screen is then activated.
 * The singleton Instance is set in Awake and is how other code reaches this screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class DataConflictManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_dataItemPrefab;

    [SerializeField]
    private RectTransform m_dataItemParent;

    /// <summary>
    /// Row pool: info k writes rows 2k (device) and 2k+1 (cloud). The list grows as needed and is
    /// never shrunk.
    /// </summary>
    [SerializeField]
    private List<DataConflictItem> m_dataConflictItems;

    [SerializeField]
    private GameObject m_dataConflictScreen;

    [SerializeField]
    private Button m_selectDeviceDataButton;

    [SerializeField]
    private Button m_selectCloudDataButton;

    [SerializeField]
    private ScrollRect m_dataScrollRect;

    [SerializeField]
    private TextMeshProUGUI m_dateTimeDeviceText;

    [SerializeField]
    private TextMeshProUGUI m_dateTimeCloudText;

    /// <summary>
    /// Assigned in Awake; if more than one of these components wakes, the last one wins.
    /// </summary>
    public static DataConflictManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        ResetDataConflictScreenSettings();
    }

    /// <summary>
    /// Walks the infos with a shared index that SetDataConflictItem advances by one per row, so
    /// each info consumes two consecutive rows. An empty list writes no rows but still sets the
    /// timestamps, wires the buttons and opens the screen. a_onDataSelectionResolved is added to
    /// both buttons after the device or cloud callback.
    /// </summary>
    public void LoadDataConflictScreen(List<DataConflictInfo> a_dataConflictInfo, UnityAction a_onDeviceDataSelected, UnityAction a_onCloudDataSelected, string a_datetimeDevice, string a_datetimeCloud, UnityAction a_onDataSelectionResolved = null)
    {
        int index = 0;
        foreach (DataConflictInfo dataConflictItem in a_dataConflictInfo)
        {
            // Makes sure rows index and index+1 exist before both writes. For example, with three
            // infos, the pool must reach 2, 4 and then 6 rows on successive passes.
            if (m_dataConflictItems.Count < index + 1)
            {
                GameObject item1 = Instantiate(m_dataItemPrefab, m_dataItemParent);
                m_dataConflictItems.Add(item1.GetComponent<DataConflictItem>());
            }
            if (m_dataConflictItems.Count < index + 2)
            {
                GameObject item2 = Instantiate(m_dataItemPrefab, m_dataItemParent);
                m_dataConflictItems.Add(item2.GetComponent<DataConflictItem>());
            }

            SetDataConflictItem(ref index, dataConflictItem.m_title, dataConflictItem.m_deviceValue.ToString());
            SetDataConflictItem(ref index, dataConflictItem.m_title, dataConflictItem.m_cloudValue.ToString());

            // index now points just past the pair, so the colouring uses index-2 for the device
            // row and index-1 for the cloud row.
            SetColourOfText(index, dataConflictItem);
        }

        SetupDateTimeText(a_datetimeDevice, a_datetimeCloud);
        SetupButtons(a_onDeviceDataSelected, a_onCloudDataSelected, a_onDataSelectionResolved);
        OpenDataConflictScreen();
        // Runs after the screen is activated so the list starts at the top each time it is shown.
        ResetDataConflictScreenSettings();
    }

    /// <summary>
    /// Writes one row and advances the caller's index through ref; LoadDataConflictScreen's pairing
    /// depends on this increment.
    /// </summary>
    private void SetDataConflictItem(ref int a_index, string a_title, string a_value)
    {
        m_dataConflictItems[a_index].m_titleText.text = a_title;
        m_dataConflictItems[a_index].m_valueText.text = a_value;
        a_index++;
    }

    /// <summary>
    /// The larger value is green and the smaller red; equal values make both green. For example,
    /// device 5 and cloud 8 turn the cloud row (a_index-1) green and the device row (a_index-2)
    /// red.
    /// </summary>
    private void SetColourOfText(int a_index, DataConflictInfo dataConflictItem)
    {
        if (dataConflictItem.m_deviceValue < dataConflictItem.m_cloudValue)
        {
            m_dataConflictItems[a_index - 1].m_valueText.color = Color.green;
            m_dataConflictItems[a_index - 2].m_valueText.color = Color.red;
        }
        else if (dataConflictItem.m_deviceValue > dataConflictItem.m_cloudValue)
        {
            m_dataConflictItems[a_index - 1].m_valueText.color = Color.red;
            m_dataConflictItems[a_index - 2].m_valueText.color = Color.green;
        }
        else
        {
            m_dataConflictItems[a_index - 1].m_valueText.color = Color.green;
            m_dataConflictItems[a_index - 2].m_valueText.color = Color.green;
        }
    }

    private void SetupDateTimeText(string a_datetimeDevice, string a_datetimeCloud)
    {
        m_dateTimeDeviceText.text = a_datetimeDevice;
        m_dateTimeCloudText.text = a_datetimeCloud;
    }

    /// <summary>
    /// RemoveAllListeners stops listeners from earlier calls piling up. On each button, the screen
    /// closes first, then the chosen resolve callback runs, then the shared resolved callback.
    /// </summary>
    private void SetupButtons(UnityAction a_onDeviceDataSelected, UnityAction a_onCloudDataSelected, UnityAction a_onDataSelectionResolved)
    {
        m_selectDeviceDataButton.onClick.RemoveAllListeners();
        m_selectDeviceDataButton.onClick.AddListener(CloseDataConflictScreen);
        m_selectDeviceDataButton.onClick.AddListener(a_onDeviceDataSelected);
        m_selectDeviceDataButton.onClick.AddListener(a_onDataSelectionResolved);

        m_selectCloudDataButton.onClick.RemoveAllListeners();
        m_selectCloudDataButton.onClick.AddListener(CloseDataConflictScreen);
        m_selectCloudDataButton.onClick.AddListener(a_onCloudDataSelected);
        m_selectCloudDataButton.onClick.AddListener(a_onDataSelectionResolved);
    }

    private void OpenDataConflictScreen()
    {
        m_dataConflictScreen.SetActive(true);
    }

    private void CloseDataConflictScreen()
    {
        m_dataConflictScreen.SetActive(false);
    }

    private void ResetDataConflictScreenSettings()
    {
        // In a ScrollRect, a vertical normalized position of 1 is the top of the content.
        m_dataScrollRect.verticalNormalizedPosition = 1f;
    }
}
