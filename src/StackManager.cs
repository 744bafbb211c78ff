using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of packages on the vehicle's roof rack for the current run. SetupStack chooses the
/// stack; Reset puts all of its packages back on the rack.
/// </summary>
public class StackManager : MonoBehaviour
{
    [SerializeField]
    private StackData m_stackData;

    private Stack m_stack;
    private List<Stack.Package> m_packagesOnRack = new List<Stack.Package>();
    private int m_specialPackageIndex = -1;
    private bool m_isFrozen;

    /// <summary>
    /// Height of the packages on the rack: the sum of their heights, 0 with no stack set up.
    /// </summary>
    public float GetStackHeight()
    {
        float height = 0.0f;
        foreach (Stack.Package package in m_packagesOnRack)
        {
            height += package.Height;
        }
        return height;
    }

    /// <summary>
    /// The stack with a_id from the stack data, or null when there is none.
    /// </summary>
    public Stack GetStackByID(string a_id)
    {
        return m_stackData.GetStackByID(a_id);
    }

    /// <summary>
    /// Makes a_stack the run's stack with all its packages on the rack. a_specialPackageIndex is
    /// the index of the special package in the stack (-1 for none); a_isFrozen starts the stack
    /// frozen to the rack until ThawStack.
    /// </summary>
    public void SetupStack(Stack a_stack, int a_specialPackageIndex, bool a_isFrozen)
    {
        m_stack = a_stack;
        m_specialPackageIndex = a_specialPackageIndex;
        m_isFrozen = a_isFrozen;
        m_packagesOnRack = new List<Stack.Package>(m_stack.Packages);
    }

    /// <summary>
    /// Unfreezes the stack from a_vehicleManager's rack, so its packages are loose again.
    /// </summary>
    public void ThawStack(VehicleManager a_vehicleManager)
    {
        m_isFrozen = false;
    }

    /// <summary>
    /// Puts every package of the set-up stack back on the rack (none before the first SetupStack).
    /// </summary>
    public void Reset()
    {
        m_packagesOnRack = m_stack == null ? new List<Stack.Package>() : new List<Stack.Package>(m_stack.Packages);
    }
}
