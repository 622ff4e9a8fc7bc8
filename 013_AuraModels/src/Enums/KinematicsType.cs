using System;

namespace Aura.Models.Enums
{
    /// <summary>
    /// Stored as an integer: CoreXY is 0 and Cartesian is 1.
    /// </summary>
    [Serializable()]
    public enum KinematicsType
    {
        CoreXY,
        Cartesian,
    }
}
