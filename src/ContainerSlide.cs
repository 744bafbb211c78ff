/*
 * On each enable, resets local X to m_XStart, keeping Y and Z.
 */
using UnityEngine;

public class ContainerSlide : MonoBehaviour
{
    public float m_XStart = 10000f;
    void OnEnable()
    {
        transform.localPosition = new Vector3(m_XStart, transform.localPosition.y, transform.localPosition.z);
    }
}
