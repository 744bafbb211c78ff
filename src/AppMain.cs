/*
 * Publishes the inspector-assigned TransactionManager through a static property during Awake, so
 * other code can read it, and initialises SRDebug in Start.
 */
using IxvoVia;
using UnityEngine;

public class AppMain : MonoBehaviour
{
    [SerializeField] private TransactionManager m_transactionManager;

    public static TransactionManager CurrentTransactionManager { get; private set; }

    private void Awake()
    {
        CurrentTransactionManager = m_transactionManager;
    }


    private void Start()
    {
        SRDebug.Init();
    }
}
