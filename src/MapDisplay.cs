using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapDisplay : MonoBehaviour
{
    [Header("VIP Map Prefabs")]
    [SerializeField]
    private GameObject m_mapPrefab;

    [SerializeField]
    private GameObject m_mapBeginPrefab;

    [SerializeField]
    private GameObject m_mapEndPrefab;

    [Header("Scroll Rect Content")]
    [SerializeField]
    private Transform m_content;

    [Header("Map End Alignment Offset")]
    [Tooltip("The offset used to make sure the Map End object aligns nicely with the map")]
    [SerializeField]
    private Vector3 m_mapEndAlignmentOffset;

    [Header("Map Width Offset")]
    [Tooltip("The map's width is set to be the same as the last items local x position - plus this offset to make the edges of the map object meet nicely")]
    [SerializeField]
    private Vector3 m_mapWidthOffset;

    [Header("Map End Gap Offset")]
    [Tooltip("The width of the gap between the last VIP item instantiated and the Map End object")]
    [SerializeField]
    private float m_mapEndGapOffset = 75.0f;

    /// <summary>
    /// Index of the last section positioned; -1 until the first one is done. Sections must be
    /// positioned in list order for this to point at the previous one.
    /// </summary>
    private int m_previousMapSectionIndex = -1;

    private List<MapSection> m_mapSections = new List<MapSection>();

    public void Populate(VipRewardUIDataContainer a_vipRewardUIDataContainer,
                         List<MapSection> a_mapSections)
    {
        // Later sections align to m_mapSections[0], so this list must be the same one the
        // coroutines are given.
        m_mapSections = a_mapSections;
        //Wait for the UI to update
        //Lookup of all rewards will not complete...
        //...if the map is added before rewards are populated and layout groups done their work
        for (int i = 0; i < a_mapSections.Count; i++) {
            // Each section waits one frame so the layout groups have placed the rewards before
            // their positions are read.
            StartCoroutine(WaitForUnityUIUpdate(a_mapSections[i]));
        }
    }

    private IEnumerator WaitForUnityUIUpdate(MapSection a_mapSection)
    {
        yield return new WaitForEndOfFrame();
        SetMap(a_mapSection);
    }

    private void AddEndSection(MapSection a_mapSection)
    {
        //Get object to stick the map end to
        Transform lastVipRewardItemDisplay = a_mapSection.Rewards[a_mapSection.Rewards.Count - 2].transform;
        float lastVipRewardItemWidth = lastVipRewardItemDisplay.GetComponent<RectTransform>().sizeDelta.x;
        float halfLastVipRewardItemWidth = lastVipRewardItemWidth / 2.0f;
        // Right edge of the anchor. For example, x 1000 and width 200 give 1100, and the default
        // 75 gap puts MapEnd at 1175.
        float mapEndLocalXPos = lastVipRewardItemDisplay.localPosition.x + halfLastVipRewardItemWidth;
        float locationOffset = mapEndLocalXPos + m_mapEndGapOffset; ;

        GameObject mapEnd = Instantiate(m_mapEndPrefab, m_content);
        RectTransform mapEndRectTransform = mapEnd.GetComponent<RectTransform>();
        a_mapSection.MapEnd = mapEnd;

        // m_mapSections[0].MapStart must already be assigned. For section 0, AddBeginMapSection
        // has just set it.
        RectTransform aligningRectTransform = m_mapSections[0].MapStart.GetComponent<RectTransform>(); //Align to the first MapStart
        mapEndRectTransform.anchoredPosition = new Vector3(locationOffset, aligningRectTransform.anchoredPosition.y, 0.0f);
    }

    private void AddBeginMapSection(MapSection a_mapSection)
    {
        GameObject mapStart = Instantiate(m_mapBeginPrefab, m_content);
        RectTransform mapStartRectTransform = mapStart.GetComponent<RectTransform>();

        //Offset the begin map section to be on the left hand side of the first VIP Reward
        float vipRewardItemWidth = a_mapSection.Rewards[0].GetComponent<RectTransform>().sizeDelta.x;
        RectTransform vipRewardItemRectTransform = a_mapSection.Rewards[0].GetComponent<RectTransform>();

        // The first section keeps the prefab's own position. Later ones start left of their first
        // reward: at x 500 with width 200 and a gap of 75, the start is 500 - (100 + 75) = 325.
        if (m_previousMapSectionIndex > -1) { //Offset any other map section apart from the first one
            //have to greater a map so scrolling works properly
            mapStartRectTransform.anchoredPosition = new Vector3(vipRewardItemRectTransform.anchoredPosition.x - (vipRewardItemWidth / 2.0f + m_mapEndGapOffset),
                                                                  mapStartRectTransform.anchoredPosition.y);
        }

        a_mapSection.MapStart = mapStart;
    }

    private void AddMapSection(MapSection a_mapSection)
    {
        GameObject map = Instantiate(m_mapPrefab, m_content);
        // Sibling 0 draws first, so the map sits behind everything else in the content.
        map.transform.SetSiblingIndex(0);
        a_mapSection.Map = map;
    }

    private void SetMap(MapSection a_mapSection)
    {
        // The order matters: PositionMapSections reads MapStart, Map and MapEnd, which the three
        // calls before it create.
        AddBeginMapSection(a_mapSection);
        AddMapSection(a_mapSection);
        AddEndSection(a_mapSection);
        PositionMapSections(a_mapSection);
    }

    private void PositionMapSections(MapSection a_mapSection)
    {
        //In scroll rect, position maps to:
        RectTransform mapRectTransform = a_mapSection.Map.GetComponent<RectTransform>();

        if (m_previousMapSectionIndex == -1) {
            //FIRST

            //Make the map the same width as the iems wthin it (meaning the edges are cut off) plus a gap
            //Height is just the same
            mapRectTransform.sizeDelta = new Vector3(Mathf.Abs(a_mapSection.MapEnd.transform.localPosition.x - a_mapSection.Map.transform.localPosition.x),
                                                     mapRectTransform.sizeDelta.y) + m_mapWidthOffset;
        } else {
            //Map start and MapEnd are not sitting on the edges of the maps due to Map Start having a width and
            //Map End being an object stuck on the end

            //set the X position of the map
            mapRectTransform.anchoredPosition = new Vector3(a_mapSection.MapStart.transform.localPosition.x - m_mapWidthOffset.x,
                                                            mapRectTransform.anchoredPosition.y);
            //set the x width and y height
            mapRectTransform.sizeDelta = new Vector3(Mathf.Abs(a_mapSection.MapEnd.transform.localPosition.x - a_mapSection.Map.transform.localPosition.x),
                                                     mapRectTransform.sizeDelta.y) + m_mapWidthOffset;
        }

        ++m_previousMapSectionIndex;
    }
}
