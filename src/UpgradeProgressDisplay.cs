using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the upgrade's progress: for each token type and for gold, the amount owned against the
/// cost ("owned/cost"), and a complete mark once the amount owned covers the cost.
/// </summary>
public class UpgradeProgressDisplay : MonoBehaviour
{
    /// <summary>
    /// One per token type, in the order engine, handling, suspension, grip.
    /// </summary>
    [SerializeField]
    private List<TextMeshProUGUI> m_tokenTexts;

    /// <summary>
    /// One per token type, in the same order as m_tokenTexts.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_tokenCompleteMarks;

    [SerializeField]
    private TextMeshProUGUI m_goldText;

    [SerializeField]
    private GameObject m_goldCompleteMark;

    /// <summary>
    /// Shows each token type's owned amount (a_tokensOwned, in the order engine, handling,
    /// suspension, grip) against a_tokenCostPerType.
    /// </summary>
    public void PopulateItems(int a_tokenCostPerType, List<int> a_tokensOwned)
    {
        for (int i = 0; i < a_tokensOwned.Count; i++)
        {
            m_tokenTexts[i].text = GetProgressText(a_tokensOwned[i], a_tokenCostPerType);
            m_tokenCompleteMarks[i].SetActive(a_tokensOwned[i] >= a_tokenCostPerType);
        }
    }

    /// <summary>
    /// Shows a_goldOwned against a_goldCost, then calls a_onComplete when one is given. The bar is
    /// set at once whatever a_animate asks (the panel always passes false).
    /// </summary>
    public void PopulateGoldBar(int a_goldOwned, int a_goldCost, bool a_animate, Action a_onComplete)
    {
        m_goldText.text = GetProgressText(a_goldOwned, a_goldCost);
        m_goldCompleteMark.SetActive(a_goldOwned >= a_goldCost);

        if (a_onComplete != null)
        {
            a_onComplete();
        }
    }

    private string GetProgressText(int a_owned, int a_cost)
    {
        return a_owned + "/" + a_cost;
    }
}
