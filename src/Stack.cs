using System;
using System.Collections.Generic;

/// <summary>
/// One stack of packages a work order delivers, known by its ID. Packages go from the bottom of
/// the stack to the top.
/// </summary>
[Serializable]
public class Stack
{
    /// <summary>
    /// One package of the stack.
    /// </summary>
    [Serializable]
    public class Package
    {
        /// <summary>
        /// Height of the package in world units.
        /// </summary>
        public float Height;
    }

    public string ID;
    public List<Package> Packages = new List<Package>();
}
