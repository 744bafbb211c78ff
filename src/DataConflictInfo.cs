/*
 * Plain holder for one compared value: a title plus integer device and cloud values.
 */
using UnityEngine;

public class DataConflictInfo
{
    public string m_title;
    public int m_deviceValue;
    public int m_cloudValue;
}
