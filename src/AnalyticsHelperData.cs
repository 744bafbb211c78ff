/*
 * Serializable BaseModel holding a list of recorded strings, a session counter and an
 * initialisation flag.
 */
using Normeno.SDK.Argo.Models;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AnalyticsHelperData : BaseModel
{
    public List<string> m_eventTriggerRecords;
    public int m_sessionCount;
    public bool m_initialisedUserProperties;
}
